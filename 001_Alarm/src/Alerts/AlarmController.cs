using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// The running alarm: receives the report feeds, shows, sounds, mails and keeps each report,
	/// owns the log window and hands the writers and handlers of the plug-in bases
	/// (CallbackRegistry, SettingsBinder, SettingsWatcher) to it.
	/// </summary>
	public partial class AlarmController
	{
		public delegate void LogWriter(string message);
		public delegate void StatusWriter(string message);
		public delegate void ErrorWriter(string message);
		public delegate void AlertWriter(string message, bool first, bool second);
		public delegate void NoticeWriter(string message, bool first, bool second);
		public delegate void DebugWriter(string message);
		public delegate void EewHandler(EewInfo info);

		public readonly AppModel Settings;
		public readonly HistoryStore History;
		public readonly LogDisplay Display;
		internal readonly LogWindow Log;
		public Rectangle LogBounds;
		public bool Stopped { get; private set; }

		public AlarmController(AppModel settings, HistoryStore history)
		{
			Settings = settings;
			History = history;
			Log = new LogWindow(SaveLogBounds);
			Display = new LogDisplay(Log);
			CallbackRegistry.SetLogWriter(WriteLog);
			CallbackRegistry.SetStatusWriter(WriteStatus);
			CallbackRegistry.SetErrorWriter(WriteError);
			CallbackRegistry.SetAlertWriter(WriteAlert);
			CallbackRegistry.SetNoticeWriter(WriteNotice);
			CallbackRegistry.SetDebugWriter(WriteDebug);
			SettingsBinder.SetEewReceivedHandler(HandleEew);
			SettingsBinder.SetLogWriter(WriteLog);
			SettingsBinder.SetAlertWriter(WriteAlert);
			SettingsBinder.SetNoticeWriter(WriteNotice);
			SettingsWatcher.SetEewReceivedHandler(HandleEew);
			Display.ShowText("起動しました。");
			StartFeeds();
		}

		/// <summary>
		/// A received report: kept in the history, shown in the log, sounded, announced and mailed.
		/// </summary>
		public void HandleEew(EewInfo info)
		{
			History.Add(info);
			Display.ShowText(info.BuildText());
			try
			{
				Alert(info);
			}
			catch (Exception ex)
			{
				WriteError("通知できません。" + ex.Message);
			}
		}

		public void WriteLog(string message)
		{
			Display.ShowText(message);
		}

		public void WriteStatus(string message)
		{
			if (AppStartup.Notifications != null) AppStartup.Notifications.SetStatus(message);
		}

		public void WriteError(string message)
		{
			Display.ShowText("エラー: " + message);
		}

		public void WriteAlert(string message, bool first, bool second)
		{
			Display.ShowText(message);
			if (AppStartup.Notifications != null) AppStartup.Notifications.ShowBalloon(message, ToolTipIcon.Warning);
		}

		public void WriteNotice(string message, bool first, bool second)
		{
			Display.ShowText(message);
			if (AppStartup.Notifications != null) AppStartup.Notifications.ShowBalloon(message, ToolTipIcon.Info);
		}

		public void WriteDebug(string message)
		{
			System.Diagnostics.Debug.WriteLine(message);
		}

		public void ShowLog()
		{
			Log.Visible = true;
			Log.WindowState = FormWindowState.Normal;
			Log.Activate();
			Log.ScrollToEnd();
		}

		private void SaveLogBounds(Point location, Size size)
		{
			LogBounds = new Rectangle(location, size);
		}

		/// <summary>
		/// Stops the alarm and takes its icon out of the tray.
		/// </summary>
		public void Stop()
		{
			Stopped = true;
			StopFeeds();
			StopSound();
			StopVoice();
			if (AppStartup.Notifications == null) return;
			// The icon belongs to the UI thread; Stop also runs on others (a crash, session end).
			if (Log.InvokeRequired) Log.BeginInvoke(new MethodInvoker(AppStartup.Notifications.Dispose)).AsyncWaitHandle.WaitOne(3000);
			else AppStartup.Notifications.Dispose();
		}
	}

	/// <summary>
	/// Shows the program's messages in the log window.
	/// </summary>
	public class LogDisplay
	{
		private readonly LogWindow window;

		public LogDisplay(LogWindow window)
		{
			this.window = window;
		}

		public void ShowText(string text)
		{
			window.AppendLine(text);
			window.RequestRefresh();
		}
	}
}
