using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alerts;
using Xunit;

namespace EewAlarm.Tests
{
	public partial class AlarmTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "eewa-test-" + Guid.NewGuid().ToString("N"));
		private readonly string channel = "eewa-test-" + Guid.NewGuid().ToString("N");

		public AlarmTests()
		{
			Directory.CreateDirectory(folder);
			AppEnvironment.ApplicationDirectory = folder;
			AppEnvironment.Initialize();
		}

		public void Dispose()
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
			// Mono's pipe is a socket file, left behind by a process that exits without closing it.
			File.Delete(Path.Combine(Path.GetTempPath(), "CoreFxPipe_" + channel));
		}

		private static readonly string Driver = new Uri(typeof(AlarmProcess).Assembly.CodeBase).LocalPath;

		private static void Send(string channel, string message)
		{
			using (NamedPipeClientStream client = new NamedPipeClientStream(".", channel, PipeDirection.Out))
			{
				client.Connect(10000);
				byte[] bytes = Encoding.UTF8.GetBytes(message);
				client.Write(bytes, 0, bytes.Length);
			}
		}

		private Process StartAlarm(string mode)
		{
			string driver = Driver;
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + driver + "\" " + mode + " \"" + folder + "\" " + channel) { UseShellExecute = false, RedirectStandardOutput = true };
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process process = Process.Start(psi);
			Assert.Equal("ready", process.StandardOutput.ReadLine());
			return process;
		}

		private string[] SavedReports()
		{
			return Array.ConvertAll(DataStore.LoadHistory().ToArray(), info => info.BuildText());
		}

		[Fact]
		public void Startup_CreatesMainsObjects_AndShutdownSavesHistory()
		{
			File.WriteAllText(AppEnvironment.SettingsPath, "<Settings><wl><bap>9100</bap></wl></Settings>");
			AppStartup.History = new HistoryStore();
			AppStartup.History.Add(AlarmProcess.NewReport());
			DataStore.SaveHistory(AppStartup.History);

			Assert.Equal(folder, AppEnvironment.LogDirectory);
			AppStartup.Settings = SettingsLoader.Load();
			Assert.Equal(9100, AppStartup.Settings.wl.bap);
			Assert.Equal(25, AppStartup.Settings.Mail.bwv);
			Assert.Contains("<Sound>", File.ReadAllText(AppEnvironment.SettingsPath));
			AppStartup.History = DataStore.LoadHistory();
			Assert.Equal(1, AppStartup.History.Count);
			AppStartup.Notifications = NotifierFactory.Create();
			Assert.Equal(6, AppStartup.Notifications.Menu.Items.Count);
			Assert.True(AppStartup.Notifications.SettingsItem.Enabled);
			AppStartup.Controller = new AlarmController(AppStartup.Settings, AppStartup.History);
			AppStartup.Controller.HandleEew(AlarmProcess.NewReport());
			Assert.Contains("起動しました。", AppStartup.Controller.Log.Controls[0].Text);
			Assert.Contains("東京都２３区", AppStartup.Controller.Log.Controls[0].Text);

			AppStartup.Shutdown();
			Assert.True(AppStartup.Controller.Stopped);
			Assert.Equal(2, SavedReports().Length);
			AppStartup.Controller = null;
		}

		[Fact]
		public void ExitForUpdate_EndsTheAlarm_OtherMessagesAreIgnored()
		{
			Process alarm = StartAlarm("run");
			Send(channel, "ExitForUpdate ");
			Send(channel, "exitforupdate");
			Assert.False(alarm.WaitForExit(1500));
			Send(channel, "ExitForUpdate");
			Assert.True(alarm.WaitForExit(20000));
			Assert.Equal(0, alarm.ExitCode);
			Assert.Contains("第3報", SavedReports()[0]);
			Assert.Contains("<Sound>", File.ReadAllText(AppEnvironment.SettingsPath));
		}

		[Fact]
		public void TrayExit_SavesHistoryAndEnds()
		{
			Process alarm = StartAlarm("trayexit");
			Assert.True(alarm.WaitForExit(20000));
			Assert.Equal(0, alarm.ExitCode);
			Assert.Single(SavedReports());
		}

		[Fact]
		public void Crash_WritesErrorLogAndStartsReporter()
		{
			File.Copy(Driver, Path.Combine(folder, "alarm_crp.exe"));
			Process alarm = StartAlarm("crash");
			Assert.True(alarm.WaitForExit(30000));
			Assert.Equal(1, alarm.ExitCode);
			Assert.Contains("test crash", File.ReadAllText(Path.Combine(folder, "error_alarm.log")));
			string args = Path.Combine(folder, "alarm_crp.args");
			for (int i = 0; i < 100 && !File.Exists(args); i++) Thread.Sleep(100);
			Assert.Equal("alarm", File.ReadAllText(args));
		}

		[Fact]
		public void ShowMessage_ShowsMessageBox()
		{
			AppStartup.SetMessageService(new MessageService());
			bool closed = false;
			Thread closer = new Thread(() => closed = AlarmProcess.CloseMessageBox("バージョン情報", 10000));
			closer.Start();
			AppStartup.ShowMessage("v1", "バージョン情報", MessageService.MessageKind.Info, true);
			closer.Join();
			Assert.True(closed);
		}

		[Fact]
		public void Settings_RoundTripEverySection()
		{
			AppModel settings = new AppModel();
			settings.wi.cec = 2.5; settings.wj.bcg = NotifyFlags.Second | NotifyFlags.Sixth; settings.Sound.SetPath(1, 10, "b.wav");
			settings.Sound.VsVoices[2] = "voice"; settings.wl.bao = 7; settings.wm.ctg = true; settings.wn.cal = true; settings.wo.cug = "/log";
			settings.wp.bux = 135; settings.wq.chx = 90; settings.wr.civ = 75; settings.ws.cca = 3; settings.wt.exe = AlertFlags.Third;
			settings.wu.cci = "/out"; settings.Remote.User = "me"; settings.wx.cow = IPAddress.Parse("127.0.0.1"); settings.wy.eua = 7000;
			settings.wz.wd = "x"; settings.Hue.BridgeAddress = IPAddress.Parse("10.0.0.2"); settings.Hue.Lights[32].Color = Color.FromArgb(255, 1, 2, 3);
			settings.Hue.Ambience.Brightness = 42; settings.Mail.bxc[10] = "件名"; settings.Mail.bwm = "cGFzcw=="; settings.General.PollInterval = 5;
			SettingsLoader.Save(settings);
			string saved = File.ReadAllText(AppEnvironment.SettingsPath);
			Assert.Contains("<POP_Password>cGFzcw==</POP_Password>", saved);

			AppModel loaded = SettingsLoader.Load();
			Assert.Equal(2.5, loaded.wi.cec);
			Assert.Equal(NotifyFlags.Second | NotifyFlags.Sixth, loaded.wj.bcg);
			Assert.Equal("b.wav", loaded.Sound.GetPath(1, 10));
			Assert.Equal(7, loaded.wl.bao);
			Assert.True(loaded.wm.ctg && loaded.wn.cal);
			Assert.Equal("/log", loaded.wo.cug);
			Assert.Equal(new[] { 135, 90, 75, 3 }, new[] { loaded.wp.bux, loaded.wq.chx, loaded.wr.civ, loaded.ws.cca });
			Assert.Equal(AlertFlags.Third, loaded.wt.exe);
			Assert.Equal("/out", loaded.wu.cci);
			Assert.Equal("me", loaded.Remote.User);
			Assert.Equal(IPAddress.Parse("127.0.0.1"), loaded.wx.cow);
			Assert.Null(loaded.wy.etz);
			Assert.Equal(7000, loaded.wy.eua);
			Assert.Equal("x", loaded.wz.wd);
			Assert.Equal("10.0.0.2", loaded.Hue.BridgeAddressText);
			Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), loaded.Hue.Lights[32].Color.ToArgb());
			Assert.Equal(42, loaded.Hue.Ambience.Brightness);
			Assert.Equal("件名", loaded.Mail.bxc[10]);
			Assert.Equal(5, loaded.General.PollInterval);
		}

		[Fact]
		public void UnreadableSettings_GiveDefaults()
		{
			File.WriteAllText(AppEnvironment.SettingsPath, "<Settings><wl><bap>port</bap><bao>2</bao>");
			AppModel settings = SettingsLoader.Load();
			Assert.Equal(0, settings.wl.bap);
			Assert.Equal(110, settings.Mail.bwo);
			Assert.Equal("", settings.Mail.bwm);
		}

		[Fact]
		public void History_RoundTripsBothFeeds()
		{
			EarthquakeReport2 secondary = new EarthquakeReport2();
			secondary.LoadFromSerialString("CalcResult=True,EqID=20240101120000,ReportNo=2,Magnitude=6.2,Depth=10,SeismicIntensity=5.2,Warn=True");
			HistoryStore history = new HistoryStore();
			history.Add(AlarmProcess.NewReport());
			history.Add(new EewInfo(2, secondary));
			DataStore.SaveHistory(history);

			EewInfo[] loaded = DataStore.LoadHistory().ToArray();
			Assert.Equal(2, loaded.Length);
			Assert.Equal(AlarmProcess.Report, loaded[0].PrimaryReport.RawXml);
			Assert.Equal("5弱", loaded[0].PrimaryReport.GuessQuakeRegion + loaded[0].PrimaryReport.GuessQuakeIntensity);
			Assert.Equal(secondary.ToSerialString(), loaded[1].SecondaryReport.ToSerialString());
			Assert.Equal("5強", loaded[1].SecondaryReport.IntensityText + loaded[1].SecondaryReport.IntensityLabel);
		}
	}
}
