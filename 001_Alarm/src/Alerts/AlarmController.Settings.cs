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
			SettingsScreen.ApplySettingsAsync(Settings.DeepClone(), ApplySettings, SendTestMail);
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

		/// <summary>
		/// The settings screen's test button (on the screen's thread): one mail with the mail
		/// settings being edited, through the alarm's sender; a box says whether it went.
		/// </summary>
		public void SendTestMail(dv mail, EewInfo info)
		{
			if (SendMail(mail, info)) AppStartup.ShowMessage("テストメールを送信しました。", MessageService.DefaultTitle);
			else AppStartup.ShowMessage("テストメールを送信できませんでした。理由はログに書かれています。", MessageService.DefaultTitle, MessageService.MessageKind.Error);
		}
	}
}
