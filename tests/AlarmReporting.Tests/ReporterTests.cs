using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlarmReporting;
using Stubs.WebSite;
using Xunit;

// Drives alarm_crp as AppEnvironment.Main joins it: ErrorReporter with its ErrorForm and ProgressForm,
// the Customer.xml proxy setting, and the web-site stand-in.
public class ReporterTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "crp-test-" + Guid.NewGuid().ToString("N"));

    public ReporterTests()
    {
        UseFolder(dir);
    }

    public void Dispose()
    {
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    // the program folder and data folder of a run: alarm.exe, its error log, settings, history and Customer.xml
    internal static void UseFolder(string folder)
    {
        Directory.CreateDirectory(folder);
        AppEnvironment.StartupFolder = AppEnvironment.DataFolder = folder;
        AppEnvironment.SettingsPath = Path.Combine(folder, "settings.xml");
        AppEnvironment.HistoryPath = Path.Combine(folder, "history.xml");
        AppEnvironment.CustomerFilePath = Path.Combine(folder, "Customer.xml");
        File.Copy(typeof(ErrorReporter).Assembly.Location, Path.Combine(folder, "alarm.exe"), true);
        File.WriteAllText(Path.Combine(folder, "error_alarm.log"), "System.Exception: boom\r\n");
        File.WriteAllText(AppEnvironment.SettingsPath,
            "<Settings><Mail_From>a@example.org</Mail_From><Mail_To> b@example.org </Mail_To><Mail_Bcc>c@example.org</Mail_Bcc>" +
            "<Pop_Username>me</Pop_Username><Smtp_Password>pw</Smtp_Password><Volume>5</Volume></Settings>");
        File.WriteAllText(AppEnvironment.HistoryPath, "<History><Name_U>someone</Name_U><Report>r1</Report></History>");
    }

    internal static void PointProxyAt(int port)
    {
        File.WriteAllText(AppEnvironment.CustomerFilePath,
            "<Config><ApplicationServer><Use>true</Use><IP-Address>127.0.0.1</IP-Address><PortNo>" + port + "</PortNo></ApplicationServer></Config>");
    }

    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static void PumpUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 20000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    private static ProgressForm Submit(ErrorReporter reporter)
    {
        ErrorForm form = Field<ErrorForm>(reporter, "errorForm");
        ProgressForm progress = Field<ProgressForm>(reporter, "formProgressBar");
        PumpUntil(() => form.Visible);
        form.SubmitButton.PerformClick();
        PumpUntil(() => progress.CloseButton.Text == "閉じる");
        return progress;
    }

    [Fact]
    public void StartShowsTheErrorForm()
    {
        ErrorReporter reporter = new ErrorReporter("alarm", "");
        ErrorForm form = Field<ErrorForm>(reporter, "errorForm");
        PumpUntil(() => form.Visible);
        Assert.True(form.Visible);
        Assert.False(Field<ProgressForm>(reporter, "formProgressBar").Visible);
    }

    [Fact]
    public void SubmitUploadsTheScrubbedLogSettingsAndHistoryThroughTheProxy()
    {
        using (StandInServer site = new StandInServer(Path.Combine(dir, "site")))
        {
            site.Start();
            PointProxyAt(site.Port);
            ProgressForm progress = Submit(new ErrorReporter("alarm", ""));

            Assert.Equal(100, progress.ProgressBar.Value);
            Assert.Equal("エラー情報の送信に成功しました。", progress.StatusLabel.Text);
            string[] sent = Directory.GetFiles(Path.Combine(site.Folder, "crash"));
            Assert.Equal(3, sent.Length);
            string log = File.ReadAllText(Array.Find(sent, f => f.EndsWith(".log")));
            Assert.Contains("Product: alarm", log);
            Assert.Contains("System.Exception: boom", log);
            string settings = File.ReadAllText(Array.Find(sent, f => f.EndsWith("_settings.xml")));
            foreach (string secret in new[] { "a@example.org", "b@example.org", "c@example.org", ">me<", ">pw<" })
                Assert.DoesNotContain(secret, settings);
            Assert.Contains("<Smtp_Password /><!-- Replaced -->", settings);
            Assert.Contains("<Volume>5</Volume>", settings);
            string history = File.ReadAllText(Array.Find(sent, f => f.EndsWith("_history.xml")));
            Assert.DoesNotContain("someone", history);
            Assert.Contains("<Report>r1</Report>", history);
            // every request went through the proxy setting to the stand-in
            Assert.Contains(site.Log, l => l.StartsWith("GET /programs/eewa3_x64/crash/location.php"));
        }
    }

    [Fact]
    public void FailedLookUpOrUploadShowsFailureInsteadOfHanging()
    {
        int closedPort;
        using (StandInServer stopped = new StandInServer(Path.Combine(dir, "site")))
        {
            stopped.Start();
            closedPort = stopped.Port;
        }
        PointProxyAt(closedPort);
        ProgressForm progress = Submit(new ErrorReporter("alarm", ""));
        Assert.Equal("エラー情報の送信に失敗しました。", progress.StatusLabel.Text);
        Assert.NotEqual(50, progress.ProgressBar.Value);

        // the look-up answers, the upload fails (the site cannot save it: HTTP 500)
        using (StandInServer site = new StandInServer(Path.Combine(dir, "site")))
        {
            site.Start();
            File.WriteAllText(Path.Combine(site.Folder, "crash"), "");
            PointProxyAt(site.Port);
            progress = Submit(new ErrorReporter("alarm", ""));
            Assert.Contains(site.Log, l => l.StartsWith("POST /crash/upload.php") && l.EndsWith("500"));
            Assert.Equal("エラー情報の送信に失敗しました。", progress.StatusLabel.Text);
        }
    }

    [Fact]
    public void CustomerXmlIsReadWrittenOnOneLineOrIndented()
    {
        PointProxyAt(8089);
        ConfigReader oneLine = SettingsLoader.Load();
        Assert.True(oneLine.Server.Enabled);
        Assert.Equal("127.0.0.1", oneLine.Server.IpAddress);
        Assert.Equal(8089, oneLine.Server.Port);

        File.WriteAllText(AppEnvironment.CustomerFilePath,
            "<Config>\n  <ApplicationServer>\n    <Use>false</Use>\n    <IP-Address>10.0.0.2</IP-Address>\n    <PortNo>3128</PortNo>\n  </ApplicationServer>\n</Config>\n");
        ConfigReader indented = SettingsLoader.Load();
        Assert.False(indented.Server.Enabled);
        Assert.Equal("10.0.0.2", indented.Server.IpAddress);
        Assert.Equal(3128, indented.Server.Port);
    }

    // Decline and the progress window's close end the whole program (AppEnvironment.Exit),
    // so they run in a process of their own: this assembly's Main below.
    [Theory]
    [InlineData("decline")]
    [InlineData("close-form")]
    [InlineData("close-progress")]
    public void ButtonsAndCloseBoxesEndTheProgram(string action)
    {
        using (Process run = Process.Start(new ProcessStartInfo(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath, action + " \"" + dir + "\"") { UseShellExecute = false, RedirectStandardError = true }))
        {
            string err = run.StandardError.ReadToEnd();
            Assert.True(run.WaitForExit(30000), action + " did not end the program");
            Assert.True(run.ExitCode == 0, err);
        }
    }

    public static int Main(string[] args)
    {
        UseFolder(args[1]);
        ErrorReporter reporter = new ErrorReporter("alarm", "");
        ErrorForm form = Field<ErrorForm>(reporter, "errorForm");
        ProgressForm progress = Field<ProgressForm>(reporter, "formProgressBar");
        Timer act = new Timer { Interval = 500 };
        act.Tick += (s, e) =>
        {
            act.Stop();
            if (args[0] == "decline") form.DoNotSendButton.PerformClick();
            else if (args[0] == "close-form") form.Close();
            else { progress.Visible = true; progress.CloseButton.PerformClick(); }
        };
        act.Start();
        Timer giveUp = new Timer { Interval = 15000 };
        giveUp.Tick += (s, e) => Environment.Exit(3);
        giveUp.Start();
        Application.Run();
        return 2;
    }
}
