/*
 * Starts the alarm as a single process instance, hooks global exception handlers, builds the
 * shared services in a fixed order and then blocks in a WPF message loop that only an explicit
 * shutdown ends. Exit paths from session end, the monitor's update command and fatal exceptions
 * all converge on Shutdown, which stops the controller and saves history. CallbackRegistry keeps
 * static writer delegates that default to no-ops, so subclasses can call them before any writer is
 * assigned.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Globalization;

namespace Alerts
{
	internal static partial class AppStartup
	{
		public static EventMonitor Monitor;
		public static MessageWindow Window;

		private static AppModel settings;
		public static AppModel Settings
		{
			get { return settings; }
			internal set { settings = value; }
		}

		private static HistoryStore history;
		public static HistoryStore History
		{
			get { return history; }
			internal set { history = value; }
		}

		private static NotificationCenter notifications;
		public static NotificationCenter Notifications
		{
			get { return notifications; }
			internal set { notifications = value; }
		}

		/// <summary>
		/// Stays null until SetMessageService runs, so every ShowMessage overload depends on Main
		/// having called it first.
		/// </summary>
		private static MessageService messageService;

		public static AlarmController Controller;

		/// <summary>
		/// Each overload forwards its arguments unchanged to the matching MessageService.Show.
		/// </summary>
		public static void ShowMessage(string message)
		{
			messageService.Show(message);
		}

		public static void ShowMessage(string message, string title)
		{
			messageService.Show(message, title);
		}

		public static void ShowMessage(string message, string title, bool option)
		{
			messageService.Show(message, title, option);
		}

		public static void ShowMessage(string message, MessageService.MessageKind kind)
		{
			messageService.Show(message, kind);
		}

		public static void ShowMessage(string message, string title, MessageService.MessageKind kind)
		{
			messageService.Show(message, title, kind);
		}

		public static void ShowMessage(string message, string title, MessageService.MessageKind kind, bool option)
		{
			messageService.Show(message, title, kind, option);
		}

		internal static void SetMessageService(MessageService service)
		{
			messageService = service;
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// 未処理例外をキャプチャする
			Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);

			// CatchException sends exceptions from Windows Forms UI threads to ThreadException
			// instead of terminating. It must be set before any form is created, which is why it
			// comes before the window is built.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// A second launch finds this named mutex already owned and returns at once, leaving
			// the first instance running.
			singleInstanceMutex = new System.Threading.Mutex(false, "eewa_v3_alarm");

			// WaitOne(0) tests ownership without waiting. An AbandonedMutexException means a
			// previous owner ended without releasing it; ownership is still granted, so startup
			// continues.
			try
			{
				if (!singleInstanceMutex.WaitOne(0, false))
				{
					return;
				}
			}
			catch (System.Threading.AbandonedMutexException) { }

			Microsoft.Win32.SystemEvents.SessionEnding +=
					new Microsoft.Win32.SessionEndingEventHandler(OnSessionEnding);

			// The message service comes first so that the initializers after it can report
			// problems. History must be loaded before the controller receives it.
			SetMessageService(new MessageService());
			AppEnvironment.Initialize();
			Settings = SettingsLoader.Load();
			History = DataStore.LoadHistory();
			Notifications = NotifierFactory.Create();

			Monitor = new EventMonitor(OnMonitorCommand);
			Window = new MessageWindow();

			// Reading Handle forces the window's native handle to be created before it is
			// registered.
			NativeMethods.RegisterWindow(Window.Handle);

			Controller = new AlarmController(Settings, History);

			System.Windows.Application wpfApp = new System.Windows.Application();
			// 通知領域に常駐したりして使用するのでShutdownModeはOnExplicitShutdownにする
			wpfApp.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
			// With explicit shutdown mode, closing windows does not end Run; it blocks until the
			// WPF application is told to shut down.
			wpfApp.Run();

			// The empty try with a finally block keeps a thread abort from splitting the release
			// and close. Release is valid here because reaching this point means WaitOne
			// succeeded.
			try
			{ }
			finally
			{
				singleInstanceMutex.ReleaseMutex();
				singleInstanceMutex.Close();
			}

			try
			{ }
			finally
			{
				Application.ThreadException -= new ThreadExceptionEventHandler(OnThreadException);
				AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(OnUnhandledException);
			}
		}

		/// <summary>
		/// Saves state before logoff, then unsubscribes, because the static SystemEvents event
		/// would otherwise keep this handler registered.
		/// </summary>
		private static void OnSessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
		{
			Shutdown();

			try
			{ }
			finally
			{
				Microsoft.Win32.SystemEvents.SessionEnding -=
						new Microsoft.Win32.SessionEndingEventHandler(OnSessionEnding);
			}
		}

		public static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			HandleFatalException(e.Exception);
		}

		public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			HandleFatalException((Exception)e.ExceptionObject);
		}

		/// <summary>
		/// Each step has its own try block, so a failed log write or dialog does not stop the next
		/// step. Exit(1) finally runs Shutdown and ends the process.
		/// </summary>
		private static void HandleFatalException(Exception exception)
		{
			try
			{
				if (!Directory.Exists(AppEnvironment.LogDirectory)) Directory.CreateDirectory(AppEnvironment.LogDirectory);
				// A fixed en-US culture keeps the timestamp format independent of the user's
				// locale.
				var ci = new CultureInfo("en-US");

				// Opening with append set to false overwrites the file, so only the latest crash
				// is kept.
				using (var sw = new StreamWriter(AppEnvironment.LogDirectory + Path.DirectorySeparatorChar + "error_alarm.log", false))
				{
					sw.WriteLine("------------------------------------------------");
					sw.WriteLine(string.Format("Execption {0}", DateTime.Now.ToString(ci)));

					sw.WriteLine(exception.StackTrace);

					sw.WriteLine("------------------------------------------------");
					sw.WriteLine(exception.ToString());   //例外の型情報などが入っているが冗長なので位置を下げる

					sw.WriteLine("------------------------------------------------");
					sw.WriteLine("WorkingSet: " + System.Environment.WorkingSet.ToString());

					sw.WriteLine("------------------------------------------------");
				}
			}
			catch (Exception) { }

			try
			{
				MessageBox.Show("アプリケーション例外が発生しました。\n\n" + exception.Message, "緊急地震速報アラーム+ エラー", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			catch (Exception) { }

			try
			{
				ProcessStartInfo psi = new ProcessStartInfo();
				// Starts an executable from the application directory with the argument "alarm". A
				// missing file is caught and ignored.
				psi.FileName = Path.Combine(AppEnvironment.ApplicationDirectory, "alarm_crp.exe");
				psi.Arguments = "alarm";
				Process.Start(psi);
			}
			catch (Exception) { }

			Exit(1);
		}

		private static void OnMonitorCommand(string message)
		{
			string command;

			string value = message;
			command = value;
			// Only the exact, case-sensitive string "ExitForUpdate" ends the process, with code 0.
			// Every other message is ignored.
			if (command != "ExitForUpdate") return;

			Exit(0);
		}

		public static void Exit(int exitCode)
		{
			// Environment.Exit does not return to the WPF loop, so cleanup has to happen before
			// it.
			Shutdown();
			System.Environment.Exit(exitCode);
		}

		public static void Shutdown()
		{
			// The flag is set before cleanup, and any exception is swallowed so that exiting still
			// goes ahead. History is saved even when Controller is null.
			isShuttingDown = true;

			try
			{
				if (Controller != null)
				{
					if (Controller.Display != null) Controller.Display.ShowText("終了します。");
					Controller.Stop();
				}
				DataStore.SaveHistory(history);
			}
			catch (Exception)
			{ }
		}

		public static char[] LineBreakChars = new char[] { '\n', '\r' };
		public static bool isShuttingDown = false;
		private static System.Threading.Mutex singleInstanceMutex;
	}

	/// <summary>
	/// Writers are static, so setting one replaces it for every subclass instance at once.
	/// </summary>
	public abstract class CallbackRegistry
	{
		public delegate void ApplySettingsHandler(object ApplySettings);
		public delegate void EewReceivedHandler(EewInfo EEWI);
		public abstract bool IsActive { get; }
		/// <summary>
		/// Empty delegates let callers invoke a writer without checking for null.
		/// </summary>
		static protected AlarmController.LogWriter logWriter = delegate (string message) { };
		static protected AlarmController.StatusWriter statusWriter = delegate (string message) { };
		static protected AlarmController.ErrorWriter errorWriter = delegate (string message) { };
		static protected AlarmController.AlertWriter alertWriter = delegate (string message, bool first, bool second) { };
		static protected AlarmController.NoticeWriter noticeWriter = delegate (string message, bool first, bool second) { };
		static protected AlarmController.DebugWriter debugWriter = delegate (string message) { };
		public abstract void HandleStateChange(object sender, bool isActivated);
		public abstract void HandleEewReceived(EewInfo EEWI);

		protected CallbackRegistry()
		{
		}

		public static void SetLogWriter(AlarmController.LogWriter writer)
		{
			logWriter = writer;
		}

		public static void SetStatusWriter(AlarmController.StatusWriter writer)
		{
			statusWriter = writer;
		}

		public static void SetErrorWriter(AlarmController.ErrorWriter writer)
		{
			errorWriter = writer;
		}

		public static void SetAlertWriter(AlarmController.AlertWriter writer)
		{
			alertWriter = writer;
		}

		public static void SetNoticeWriter(AlarmController.NoticeWriter writer)
		{
			noticeWriter = writer;
		}

		public static void SetDebugWriter(AlarmController.DebugWriter writer)
		{
			debugWriter = writer;
		}
	}
}
