using Force.DeepCloner;

namespace Alerts
{
	/// <summary>
	/// The settings screen, opened from the tray's settings item.
	/// </summary>
	public partial class AlarmController
	{
		internal SettingsForm SettingsScreen;
		// One instance: the screen ends an OK's apply with EndInvoke on the callback it holds then.
		private SettingsForm.SettingsApplier applySettings;

		/// <summary>
		/// Opens the settings screen on a deep copy of the settings: the screen edits the object it
		/// is given, so Cancel and the close box leave the running settings as they were.
		/// </summary>
		public void ShowSettings()
		{
			if (SettingsScreen == null)
			{
				SettingsScreen = new SettingsForm();
				applySettings = ApplySettings;
			}
			SettingsScreen.ApplySettingsAsync(Settings.DeepClone(), applySettings, SendTestMail);
		}

		/// <summary>
		/// OK on the settings screen (on a pool thread): the edited copy becomes the settings the
		/// alarm uses from now on, the same object AppStartup.Settings holds, and is saved; the
		/// feeds reconnect when their servers changed.
		/// </summary>
		public void ApplySettings(AppModel settings)
		{
			lock (Settings)
			{
				string feedsBefore = FeedSettings(Settings);
				settings.DeepCloneTo(Settings);
				SettingsLoader.Save(Settings);
				// The feeds take their server from the settings when they start.
				if (FeedSettings(Settings) != feedsBefore)
				{
					StopFeeds();
					lock (feeds) feeds.Clear();
					StartFeeds();
				}
			}
			WriteLog("設定を保存しました。");
		}

		private static string FeedSettings(AppModel settings)
		{
			return string.Join(" ", settings.wx.cou, settings.wx.cow, settings.wx.cox, settings.wy.etx, settings.wy.etz, settings.wy.eua);
		}

		/// <summary>
		/// The settings screen's test button (on the screen's thread): one mail with the mail
		/// settings being edited, through the alarm's sender; a box says whether it went.
		/// </summary>
		public void SendTestMail(MailSection mail, EewInfo info)
		{
			if (SendMail(mail, info)) AppStartup.ShowMessage("テストメールを送信しました。", MessageService.DefaultTitle);
			else AppStartup.ShowMessage("テストメールを送信できませんでした。理由はログに書かれています。", MessageService.DefaultTitle, MessageService.MessageKind.Error);
		}
	}
}
