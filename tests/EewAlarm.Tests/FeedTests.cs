using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Alerts;
using Stubs.FeedServer;
using Stubs.SmtpSink;
using Xunit;

namespace EewAlarm.Tests
{
	public class FeedTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "eewa-feed-" + Guid.NewGuid().ToString("N"));
		private AlarmController controller;

		// Feed B: a warning (data, info, notice and pop-up lines), its update, then its cancellation.
		public static string Data(string flags, string no, string areas)
		{
			return "EQ 12:00:11 データ受信: 3700" + flags + "240101120010240101120000ND20240101120000" + (no == "09" ? "9" : "0") + no + "N357E13970405111111" + areas;
		}
		public static readonly string[] Lines =
		{
			Data("00", "01", "350351"), "EQ 12:00:11 地震情報: 計算結果=正常,電文発表時刻=2024/01/01 12:00:10,地震ID=20240101120000(1),地震発生時刻=2024/01/01 12:00:00,マグニチュード=5.1,震源の深さ=40,震度=4.8,S波到達秒数=20.0",
			"NM 12:00:11 : 警報=true:1,猶予=残り：2024/01/01 12:00:20,Stime=20", "12:00:12 [DP],地震表示: ポップアップ表示しました", "",
			Data("00", "02", "350"), "EQ 12:00:14 地震情報: 計算結果=正常,地震ID=20240101120000(2),震度=5.6", "12:00:15 [DP],地震表示: ポップアップ表示しました", "",
			Data("10", "03", ""), "12:00:30 [DP],地震表示: キャンセル報を受信した 地震ID=20240101120000(3)",
		};

		public FeedTests()
		{
			Directory.CreateDirectory(folder);
			AppEnvironment.ApplicationDirectory = folder;
			AppEnvironment.Initialize();
			FeedReceiver.RetryDelay = 300;
		}

		public void Dispose()
		{
			if (controller != null) controller.Stop();
			Environment.SetEnvironmentVariable("WINMM_STUB_LOG", null);
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		private AppModel Settings(int portA, int portB)
		{
			AppModel settings = new AppModel();
			settings.wx.cou = portA > 0; settings.wx.cow = IPAddress.Loopback; settings.wx.cox = portA;
			settings.wy.etx = portB > 0; settings.wy.etz = IPAddress.Loopback; settings.wy.eua = portB;
			return settings;
		}

		private string LogText()
		{
			controller.Log.Invoke(new MethodInvoker(controller.Log.RequestRefresh));
			return controller.Log.Controls[0].Text;
		}

		private static NotifyIcon Tray()
		{
			Application.DoEvents();
			return (NotifyIcon)typeof(NotificationCenter).GetField("trayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppStartup.Notifications);
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 150 && !condition(); i++) Thread.Sleep(100);
			Assert.True(condition());
		}

		private static int FreePort()
		{
			var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void Feeds_AreReceivedShownAndKept_ThroughTheStandIn()
		{
			// Feed A's second document is the first on one line, with no whitespace between its elements.
			File.WriteAllText(Path.Combine(folder, "a.txt"), AlarmProcess.Report + "\n\n" + AlarmProcess.Report.Replace("\n", "") + "\n\n");
			File.WriteAllLines(Path.Combine(folder, "b.txt"), Lines);
			AppStartup.Notifications = NotifierFactory.Create();
			using (FeedServer a = new FeedServer(Path.Combine(folder, "a.txt"), 0, 50))
			using (FeedServer b = new FeedServer(Path.Combine(folder, "b.txt"), 0, 50))
			{
				controller = new AlarmController(Settings(a.Port, b.Port), new HistoryStore());
				WaitFor(() => controller.History.Count == 5);
			}
			string[] primary = Array.ConvertAll(Array.FindAll(controller.History.ToArray(), i => i.PrimaryReport != null), i => i.BuildText());
			Assert.Equal(primary[0].Substring(primary[0].IndexOf("[第")), primary[1].Substring(primary[1].IndexOf("[第")));
			string log = LogText();
			Assert.Contains("L10S: 127.0.0.1:", log);
			Assert.Contains("に接続しました。", log);
			Assert.Contains("震源: 東京都２３区", log);
			Assert.Contains("[第1報(警報)]", log);
			Assert.Contains("震度6弱", log);
			Assert.Contains("[第3報(キャンセル報)]", log);
			Assert.Contains("[警報地域]\r\n\u3000東京都２３区\u3000東京都多摩東部", log);

			// Ctrl+Up from the end goes to the last entry's header, Ctrl+Down from the top to the first.
			TextBox box = (TextBox)controller.Log.Controls[0];
			MethodInfo keyDown = typeof(LogWindow).GetMethod("TextBox_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
			string header = "-------------------------------------------------------\r\n\u3000緊急地震速報";
			controller.Log.Invoke(new MethodInvoker(() =>
			{
				box.SelectionStart = box.Text.Length - 1;
				keyDown.Invoke(controller.Log, new object[] { box, new KeyEventArgs(Keys.Up | Keys.Control) });
				Assert.Equal(box.Text.LastIndexOf(header), box.SelectionStart);
				box.SelectionStart = 0;
				keyDown.Invoke(controller.Log, new object[] { box, new KeyEventArgs(Keys.Down | Keys.Control) });
				Assert.Equal(box.Text.IndexOf(header), box.SelectionStart);
			}));

			// Kept: history.xml holds the reports and gives them back at the next start.
			AppStartup.Controller = controller;
			AppStartup.History = controller.History;
			AppStartup.Shutdown();
			AppStartup.Controller = null;
			EewInfo[] loaded = DataStore.LoadHistory().ToArray();
			Assert.Equal(5, loaded.Length);
			Assert.True(Array.FindLast(loaded, i => i.SecondaryReport != null).SecondaryReport.Cancel);
		}

		[Fact]
		public void FeedDown_ShowsDisconnected_AndIsRetried()
		{
			int port = FreePort();
			File.WriteAllText(Path.Combine(folder, "a.txt"), AlarmProcess.Report + "\n");
			AppStartup.Notifications = NotifierFactory.Create();
			controller = new AlarmController(Settings(port, 0), new HistoryStore());
			WaitFor(() => LogText().Contains("に接続できません。") && Tray().Text == "L10S: 切断");
			using (new FeedServer(Path.Combine(folder, "a.txt"), port, 50))
			{
				WaitFor(() => controller.History.Count == 1 && Tray().Text == "L10S: 接続中");
				Assert.Contains("に接続しました。", LogText());
			}
			WaitFor(() => LogText().LastIndexOf("に接続できません。") > LogText().LastIndexOf("に接続しました。") && Tray().Text == "L10S: 切断");
		}

		[Fact]
		public void Warning_PlaysTheSlotsFile_BeepsOtherwise_AndCancelStops()
		{
			string winmm = Path.Combine(folder, "winmm.log"), wav = Path.Combine(folder, "a.wav");
			File.WriteAllBytes(wav, new byte[32000]);
			Environment.SetEnvironmentVariable("WINMM_STUB_LOG", winmm);
			AppModel settings = Settings(0, 0);
			settings.Sound.SetEnabled(1, 5, true);
			settings.Sound.SetPath(1, 5, wav);
			settings.Sound.SoundVolumesToIs[5] = -20;
			settings.Sound.BeepEnabled = true;
			settings.Sound.SoundInterval = 100;
			settings.Sound.SoundStopsAfter = 1;
			controller = new AlarmController(settings, new HistoryStore());

			controller.HandleEew(AlarmProcess.NewReport());
			string log = File.ReadAllText(winmm);
			Assert.Contains("open \"" + wav + "\" type mpegvideo alias eew_sound -> 0", log);
			Assert.Contains("setaudio eew_sound volume to 800 -> 0", log);
			Assert.Contains("play eew_sound repeat -> 0", log);
			WaitFor(() => File.ReadAllText(winmm).Contains("close eew_sound -> 0"));

			// Stage 0, intensity unknown: no file for that slot, so the beep, until the cancellation.
			EarthquakeReport2 first = new EarthquakeReport2();
			first.ParseDataReceived(Data("00", "01", ""), DateTime.Now);
			controller.HandleEew(new EewInfo(2, first));
			WaitFor(() => File.ReadAllText(winmm).Contains("PlaySound .Default"));
			EarthquakeReport2 cancel = new EarthquakeReport2();
			cancel.ParseDataReceived(Data("10", "02", ""), DateTime.Now);
			controller.HandleEew(new EewInfo(2, cancel));
			int beeps = File.ReadAllText(winmm).Split(new[] { "PlaySound" }, StringSplitOptions.None).Length;
			Thread.Sleep(400);
			Assert.Equal(beeps, File.ReadAllText(winmm).Split(new[] { "PlaySound" }, StringSplitOptions.None).Length);
		}

		[Fact]
		public void Warning_IsAnnouncedAndMailed_WhereEnabled()
		{
			string winmm = Path.Combine(folder, "winmm.log"), mails = Path.Combine(folder, "mail");
			Environment.SetEnvironmentVariable("WINMM_STUB_LOG", winmm);
			using (SmtpSink sink = new SmtpSink(mails))
			{
				AppModel settings = Settings(0, 0);
				settings.Sound.VsEnabled[1] = true;
				settings.Mail = MailTests.MailSettings(sink.Port);
				controller = new AlarmController(settings, new HistoryStore());
				controller.HandleEew(AlarmProcess.NewReport());
				// Mail on, but not for intensity 5-: nothing is sent.
				WaitFor(() => File.Exists(winmm) && File.ReadAllText(winmm).Contains("play eew_voice -> 0"));
				Assert.Contains("type waveaudio alias eew_voice -> 0", File.ReadAllText(winmm));
				Assert.Empty(Directory.GetFiles(mails));

				settings.Mail.bxa[5] = true;
				controller.HandleEew(AlarmProcess.NewReport());
				WaitFor(() => Directory.GetFiles(mails).Length == 1);
				Assert.Contains("第3報 5弱", MailTests.Decode(File.ReadAllText(Directory.GetFiles(mails)[0])));
			}
		}

		[Fact]
		public void LogWindow_KeepsItsBounds_AndHidesOnClose()
		{
			controller = new AlarmController(new AppModel(), new HistoryStore());
			controller.Log.Invoke(new MethodInvoker(() =>
			{
				controller.ShowLog();
				controller.Log.Bounds = new System.Drawing.Rectangle(40, 50, 300, 200);
				typeof(Form).GetMethod("OnResizeEnd", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller.Log, new object[] { EventArgs.Empty });
				controller.Log.Close();
			}));
			WaitFor(() => controller.LogBounds.Size == new System.Drawing.Size(300, 200));
			Assert.False(controller.Log.Visible);
			Assert.False(controller.Log.IsDisposed);
		}
		[Fact]
		public void Parsers_MarkDrillCancelAndFinal_UnknownCodesAndBadInput()
		{
			controller = new AlarmController(new AppModel(), new HistoryStore());
			foreach (string line in ("<eew>\n<JMA_kunren>1</JMA_kunren>\n<cancel_flag>1</cancel_flag>\n<status>1</status>\n<report_no>9</report_no>\n"
				+ "<center_code>999</center_code>\n<guess_quake>level5-</guess_quake>\n<max_quake>levelX</max_quake>\n</eew>\n\n<eew> eq_id 1\n\n").Split('\n'))
				controller.ReceivePrimaryLine(line);
			Assert.Equal(1, controller.History.Count);
			string log = LogText();
			Assert.Contains("\u3000[訓練(気象庁)]\r\n\u3000緊急地震速報: 不明秒後\u3000震度不明", log);
			Assert.Contains("[第9報(キャンセル・最終報)]\r\n\u3000震源: 震央地名不明(--.-N,---.-E) 深度不明", log);
			Assert.Contains("最大震度: 不明", log);
			Assert.Contains("-----------------------------------[訓練]緊急地震速報--", log);
			Assert.Contains("エラー: L10S: 電文を読めませんでした。", log);

			// Feed B: a drill's final report; a line of no kind, a cancel naming another quake and a short data line change nothing.
			foreach (string line in new[] { "hello", Data("01", "09", "999"), "[DP],地震表示: ポップアップ表示しました", "[DP],地震表示: キャンセル報を受信した 地震ID=1(2)", "EQ データ受信: 37", "[DP],地震表示: キャンセル報を受信した" })
				controller.ReceiveSecondaryLine(line);
			Assert.Equal(2, controller.History.Count);
			log = LogText();
			Assert.Contains("[第9報(最終報)]", log);
			Assert.Contains("[警報地域]\r\n\u3000\r\n", log);
			Assert.Equal(2, AlarmController.Stage(controller.History.ToArray()[1]));
			Assert.Contains("-----------------------------------[訓練]緊急地震速報--", log.Substring(log.LastIndexOf("読み込み完了")));
		}
	}
}
