using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alerts;

namespace EewAlarm.Tests
{
	/// <summary>
	/// A child process that does what AppStartup.Main does up to its WPF loop (which cannot run
	/// under Mono) and runs a Windows Forms loop in its place: tests that end the process go
	/// through it. Started as alarm_crp.exe it only records its arguments.
	/// </summary>
	public static class AlarmProcess
	{
		public const string Report = "<eew>\n<eq_id>20240101120000</eq_id>\n<report_no>3</report_no>\n<status>0</status>\n<center_code>350</center_code>\n"
			+ "<center_lat>+35.7</center_lat>\n<center_lon>+139.7</center_lon>\n<magnitude>5.1</magnitude>\n<depth>40</depth>\n"
			+ "<guess_quake>level5-</guess_quake>\n<area_code>350</area_code>\n<max_shindo>5-</max_shindo>\n<arrive_time>20240101120030</arrive_time>\n</eew>";

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length == 1 && args[0] == "alarm")
			{
				File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "alarm_crp.args"), string.Join(" ", args));
				return 0;
			}
			Run(args[0], args[1], args[2]);
			return 0;
		}

		public static EewInfo NewReport()
		{
			EarthquakeReport report = new EarthquakeReport();
			report.ParseReport(Report, new DateTime(2024, 1, 1, 12, 0, 0));
			return new EewInfo(1, report);
		}

		private static void Run(string mode, string appDirectory, string channel)
		{
			Application.ThreadException += AppStartup.OnThreadException;
			AppDomain.CurrentDomain.UnhandledException += AppStartup.OnUnhandledException;
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppEnvironment.ApplicationDirectory = appDirectory;
			EventMonitor.ChannelName = channel;

			AppStartup.SetMessageService(new MessageService());
			AppEnvironment.Initialize();
			AppStartup.Settings = SettingsLoader.Load();
			AppStartup.History = DataStore.LoadHistory();
			AppStartup.Notifications = NotifierFactory.Create();
			MethodInfo onMonitorCommand = typeof(AppStartup).GetMethod("OnMonitorCommand", BindingFlags.NonPublic | BindingFlags.Static);
			AppStartup.Monitor = new EventMonitor((EventMonitor.CommandHandler)Delegate.CreateDelegate(typeof(EventMonitor.CommandHandler), onMonitorCommand));
			AppStartup.Window = new MessageWindow();
			NativeMethods.RegisterWindow(AppStartup.Window.Handle);
			AppStartup.Controller = new AlarmController(AppStartup.Settings, AppStartup.History);

			AppStartup.Controller.HandleEew(NewReport());
			if (mode == "trayexit") AppStartup.Window.BeginInvoke(new MethodInvoker(AppStartup.Notifications.ExitItem.PerformClick));
			if (mode == "crash")
			{
				// The user answers the error box with OK.
				new Thread(() => CloseMessageBox("緊急地震速報アラーム+ エラー", 20000)) { IsBackground = true }.Start();
				new Thread(() => { throw new InvalidOperationException("test crash"); }).Start();
			}
			Console.WriteLine("ready");
			Console.Out.Flush();
			Application.Run();
		}

		/// <summary>
		/// Waits for an open message box with the title and closes it, as its OK button does.
		/// </summary>
		public static bool CloseMessageBox(string title, int timeout)
		{
			for (int waited = 0; waited < timeout; waited += 100)
			{
				Thread.Sleep(100);
				Form box = null;
				try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title); } catch (InvalidOperationException) { }
				if (box != null)
				{
					box.Invoke(new MethodInvoker(box.Close));
					return true;
				}
			}
			return false;
		}
	}
}
