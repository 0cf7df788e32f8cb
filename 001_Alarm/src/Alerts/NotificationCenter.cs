using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// The tray icon and its menu: log window, settings, update, version and exit. The icon shows
	/// the program, or whether the report feed is connected.
	/// </summary>
	public class NotificationCenter : IDisposable
	{
		private readonly NotifyIcon trayIcon;
		internal readonly ContextMenuStrip Menu = new ContextMenuStrip();
		internal readonly ToolStripMenuItem LogItem, SettingsItem, UpdateItem, VersionItem, ExitItem;

		public NotificationCenter()
		{
			LogItem = AddItem("ログを表示(&L)", alarm.Properties.Resources.MonitorImage, OnLogClick);
			SettingsItem = AddItem("設定(&S)", alarm.Properties.Resources.SettingsImage, OnSettingsClick);
			UpdateItem = AddItem("アップデートの確認(&U)", alarm.Properties.Resources.UpdatesImage, OnUpdateClick);
			VersionItem = AddItem("バージョン情報(&V)", alarm.Properties.Resources.VersionImage, OnVersionClick);
			Menu.Items.Add(new ToolStripSeparator());
			ExitItem = AddItem("終了(&X)", null, OnExitClick);
			trayIcon = new NotifyIcon();
			trayIcon.Icon = alarm.Properties.Resources.AlarmIcon;
			trayIcon.Text = MessageService.DefaultTitle;
			trayIcon.ContextMenuStrip = Menu;
			trayIcon.DoubleClick += OnLogClick;
			trayIcon.Visible = true;
		}

		private ToolStripMenuItem AddItem(string text, Image image, EventHandler onClick)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, image, onClick);
			Menu.Items.Add(item);
			return item;
		}

		/// <summary>
		/// Shows whether the report feed is connected.
		/// </summary>
		public void SetConnected(bool connected)
		{
			trayIcon.Icon = connected ? alarm.Properties.Resources.ConnectIcon : alarm.Properties.Resources.DisconnectIcon;
		}

		/// <summary>
		/// The icon's tooltip; Windows shows at most 63 characters.
		/// </summary>
		public void SetStatus(string text)
		{
			trayIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
		}

		public void ShowBalloon(string text, ToolTipIcon icon)
		{
			trayIcon.ShowBalloonTip(5000, MessageService.DefaultTitle, text, icon);
		}

		private void OnLogClick(object sender, EventArgs e)
		{
			if (AppStartup.Controller != null) AppStartup.Controller.ShowLog();
		}

		private void OnSettingsClick(object sender, EventArgs e)
		{
			if (AppStartup.Controller != null) AppStartup.Controller.ShowSettings();
		}

		private void OnUpdateClick(object sender, EventArgs e)
		{
			try
			{
				Process.Start(Path.Combine(AppEnvironment.ApplicationDirectory, "alarm_update.exe"));
			}
			catch (Exception ex)
			{
				AppStartup.ShowMessage("アップデートを開始できませんでした。\n" + ex.Message, MessageService.DefaultTitle, MessageService.MessageKind.Error);
			}
		}

		private void OnVersionClick(object sender, EventArgs e)
		{
			AppStartup.ShowMessage(Application.ProductName + " v " + Application.ProductVersion + " " + AppEnvironment.TitleEdition, "バージョン情報");
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			AppStartup.Exit(0);
		}

		/// <summary>
		/// Takes the icon out of the tray.
		/// </summary>
		public void Dispose()
		{
			trayIcon.Visible = false;
			trayIcon.Dispose();
			Menu.Dispose();
		}
	}

	internal static class NotifierFactory
	{
		public static NotificationCenter Create()
		{
			return new NotificationCenter();
		}
	}
}
