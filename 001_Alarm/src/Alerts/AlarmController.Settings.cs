using Force.DeepCloner;

namespace Alerts
{
	/// <summary>
	/// The settings screen, opened from the tray's settings item.
	/// </summary>
	public partial class AlarmController
	{
		internal SettingsForm SettingsScreen;

		/// <summary>
		/// Opens the settings screen on a deep copy of the settings: the screen edits the object it
		/// is given, so Cancel and the close box leave the running settings as they were.
		/// </summary>
		public void ShowSettings()
		{
			if (SettingsScreen == null) SettingsScreen = new SettingsForm();
			SettingsScreen.ApplySettingsAsync(Settings.DeepClone(), ApplySettings, null);
		}

		/// <summary>
		/// OK on the settings screen (on a pool thread): the edited copy becomes the settings the
		/// alarm uses from now on, the same object AppStartup.Settings holds, and is saved.
		/// </summary>
		public void ApplySettings(AppModel settings)
		{
			lock (Settings)
			{
				settings.DeepCloneTo(Settings);
				SettingsLoader.Save(Settings);
			}
			WriteLog("設定を保存しました。");
		}
	}
}
