using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.AlarmUpdater;
using Ionic.Zip;
using Stubs.WebSite;
using Xunit;

// the updater's paths are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UpdaterTests
{
    // (the tests themselves run from a shadow copy)
    static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
    static readonly string DriverExe = Path.Combine(Here, "AlarmUpdater.Tests.exe");

    // the updater's program folder is <folder>/prog, its Customer.xml <folder>/Customer.xml
    internal static void UseFolder(string folder)
    {
        AppPaths.StartupPath = AppPaths.ProgramDirectory = Path.Combine(folder, "prog");
        AppPaths.TempDirectory = Path.Combine(AppPaths.ProgramDirectory, "tmp");
        AppPaths.DownloadDirectory = Path.Combine(AppPaths.TempDirectory, "zip");
        AppPaths.CustomerFilePath = Path.Combine(folder, "Customer.xml");
        Directory.CreateDirectory(AppPaths.ProgramDirectory);
    }

    internal static T Dialog<T>(string field)
    {
        while (Program.ActiveUpdater == null) Thread.Sleep(50);
        return Field<T>(Program.ActiveUpdater, field);
    }

    static T Field<T>(Updater updater, string field)
    {
        return (T)typeof(Updater).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(updater);
    }

    static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "alarm_update_test_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    // the web-site stand-in serving two versions, reached through the proxy setting in Customer.xml;
    // the program folder holds an alarm.exe of version 1.0.0
    static StandInServer Serve(string folder, bool useProxy = true)
    {
        string update = Path.Combine(folder, "site", "update");
        Directory.CreateDirectory(update);
        File.WriteAllText(Path.Combine(update, "releases.txt"), "released\n3.2.0.0 2025-06-01\n1.0.0 2024-12-24\n");
        File.WriteAllText(Path.Combine(update, "3.2.0.0.txt"), "notes 3.2\nsecond line");
        File.WriteAllText(Path.Combine(update, "1.0.0.txt"), "notes 1.0");
        using (ZipFile zip = new ZipFile())
        {
            zip.AddEntry("added_by_update.txt", "3.2");
            zip.AddEntry("alarm.exe", File.ReadAllBytes(DriverExe));
            zip.Save(Path.Combine(update, "3.2.0.0.zip"));
        }
        var server = new StandInServer(Path.Combine(folder, "site"));
        server.Start();
        File.WriteAllText(Path.Combine(folder, "Customer.xml"), "<Config><ApplicationServer><Use>" + (useProxy ? "true" : "false")
            + "</Use><IP-Address>127.0.0.1</IP-Address><PortNo>" + server.Port + "</PortNo></ApplicationServer></Config>");
        UseFolder(folder);
        File.Copy(DriverExe, Path.Combine(folder, "prog", "alarm.exe"));
        return server;
    }

    // starts the updater as Main does after its startup check, and waits for the version list (or its error)
    static UpdateDialog StartUpdater(out Updater updater)
    {
        Program.Client = new IpcClient(Program.OnMessageReceived);
        updater = new Updater(false, StartupGate.StartupMode.un_needed);
        UpdateDialog dialog = Field<UpdateDialog>(updater, "ui_vermgr");
        Pump(() => dialog.UpdateButton.Enabled || dialog.QuitButton.Text == "閉じる");
        return dialog;
    }

    static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void StartAsTheUpdatersCopyInTmpFetchesTheVersionList()
    {
        string folder = NewFolder();
        using (StandInServer server = Serve(folder))
        {
            string tmp = Path.Combine(folder, "prog", "tmp");
            string etc = Path.Combine(folder, "data", "WEATHERNEWS INC", "The Last 10-Second", "etc");
            Directory.CreateDirectory(tmp);
            Directory.CreateDirectory(etc);
            File.Copy(Path.Combine(Here, "alarm_update.exe"), Path.Combine(tmp, "alarm_update.exe"));
            File.Copy(Path.Combine(Here, "DotNetZip.dll"), Path.Combine(tmp, "DotNetZip.dll"));
            File.Copy(Path.Combine(folder, "Customer.xml"), Path.Combine(etc, "Customer.xml"));
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(tmp, "alarm_update.exe") + "\" -updateupdater") { UseShellExecute = false };
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(folder, "data");
            using (Process updater = Process.Start(start))
            {
                try { Pump(() => server.Log.ToArray().Any(l => l.Contains("mode=all"))); }
                finally { updater.Kill(); }
            }
        }
    }

    [Fact]
    public void StartupGateRestartsFromACopyInTmpUnlessItIsThatCopy()
    {
        UseFolder(NewFolder());
        string prog = AppPaths.ProgramDirectory;
        File.Copy(DriverExe, Path.Combine(prog, "alarm_update.exe"));
        File.Copy(Path.Combine(Here, "DotNetZip.dll"), Path.Combine(prog, "DotNetZip.dll"));
        Assert.Equal(StartupGate.StartupResult.newest, Gate(StartupGate.StartupMode.un_needed));
        Assert.False(Directory.Exists(AppPaths.TempDirectory));

        Assert.Equal(StartupGate.StartupResult.redo, Gate(StartupGate.StartupMode.unknown));
        Assert.True(File.Exists(Path.Combine(AppPaths.TempDirectory, "DotNetZip.dll")));
        string started = Path.Combine(AppPaths.TempDirectory, "started.txt");
        Pump(() => File.Exists(started) && File.ReadAllText(started).Length > 0);
        Assert.Equal("alarm_update.exe -updateupdater", File.ReadAllText(started));

        // no copy can be made: the update must be done by hand
        AppPaths.TempDirectory = Path.Combine(prog, "alarm_update.exe", "tmp");
        Assert.Equal(StartupGate.StartupResult.manual_required, Gate(StartupGate.StartupMode.unknown));
    }

    static StartupGate.StartupResult Gate(StartupGate.StartupMode mode)
    {
        StartupGate.StartupResult? result = null;
        new StartupGate(mode, r => result = r).Run();
        return result.Value;
    }

    [Fact]
    public void VersionListComesFromTheServerThroughTheProxySetting()
    {
        using (StandInServer server = Serve(NewFolder()))
        {
            UpdateDialog dialog = StartUpdater(out _);
            Assert.Equal(new[] { "v 3.2 (2025/06/01)  - 最新バージョン", "v 1.0 (2024/12/24)  (現在のバージョン)" }, dialog.VersionList.Items.Cast<string>());
            Assert.Contains(server.Log.ToArray(), l => l.StartsWith("GET /programs/eewa3/update/update_info_location.php "));
        }
    }

    [Fact]
    public void ChoosingAVersionShowsItsNotesAndEnablesUpdate()
    {
        using (Serve(NewFolder()))
        {
            UpdateDialog dialog = StartUpdater(out _);
            Assert.Equal("notes 3.2\r\nsecond line", dialog.DetailsText.Text);
            dialog.UpdateButton.Enabled = false;
            dialog.VersionList.SelectedIndex = 1;
            Pump(() => dialog.UpdateButton.Enabled);
            Assert.Equal("notes 1.0", dialog.DetailsText.Text);
            Assert.Equal("v 1.0 にアップデートします。", dialog.TargetLabel.Text);
        }
    }

    [Fact]
    public async Task UpdateAsksTheAlarmToExitThenInstallsThePackage()
    {
        string folder = NewFolder();
        using (Serve(folder))
        using (var alarm = new NamedPipeServerStream("eewa2_alarm_message_handler_u8O6GC8jt38SUV14NWMH1edWfHM33Yjy", PipeDirection.In))
        {
            // on a thread of its own: the updater's work needs the pool's threads
            Task<string> received = Task.Factory.StartNew(() => { alarm.WaitForConnection(); return new StreamReader(alarm).ReadToEnd(); }, TaskCreationOptions.LongRunning);
            UpdateDialog dialog = StartUpdater(out Updater updater);
            dialog.UpdateButton.PerformClick();
            ProgressDialog progress = Field<ProgressDialog>(updater, "ui_instmgr");
            Pump(() => progress.LaunchButton.Enabled || progress.CloseButton.Text == "閉じる");
            Assert.True(progress.LaunchButton.Enabled, progress.LogText.Text);
            Assert.Equal(100, progress.Progress.Value);
            Assert.Equal("ExitForUpdate", await received);
            Assert.Equal("3.2", File.ReadAllText(Path.Combine(folder, "prog", "added_by_update.txt")));
        }
    }

    [Theory]
    [InlineData(true, false)] // the server is down
    [InlineData(false, true)] // the proxy setting is off: the site's own address can't be reached here
    public void WithoutTheSiteTheDialogShowsTheError(bool useProxy, bool serverUp)
    {
        using (StandInServer server = Serve(NewFolder(), useProxy))
        {
            if (!serverUp) server.Dispose();
            UpdateDialog dialog = StartUpdater(out _);
            Assert.Equal("更新情報取得中にエラーが発生しました。", dialog.StatusLabel.Text);
            Assert.False(dialog.UpdateButton.Enabled);
            Assert.Empty(server.Log);
        }
    }

    // these jobs end the process, so Driver runs the updater in a child process
    [Theory]
    [InlineData("quit", 0, null)]
    [InlineData("close", 0, null)]
    [InlineData("launch", 0, "alarm.exe")]
    [InlineData("crash", 1, "alarm_crp.exe alarm_update")]
    public void QuitCloseLaunchAndCrashEndTheProgram(string action, int exitCode, string started)
    {
        string folder = NewFolder();
        using (Serve(folder))
        {
            string prog = Path.Combine(folder, "prog");
            File.Copy(DriverExe, Path.Combine(prog, "alarm_crp.exe"));
            using (Process updater = Process.Start(new ProcessStartInfo("mono", "\"" + DriverExe + "\" \"" + folder + "\" " + action) { UseShellExecute = false }))
            {
                if (!updater.WaitForExit(60000)) { updater.Kill(); updater.WaitForExit(); }
                Assert.Equal(exitCode, updater.ExitCode);
            }
            string marker = Path.Combine(prog, "started.txt");
            if (started != null) Pump(() => File.Exists(marker) && File.ReadAllText(marker).Trim() == started);
            else Assert.False(File.Exists(marker));
            if (action == "crash") Assert.Contains("driver crash", File.ReadAllText(Path.Combine(prog, "error_alarm_update.log")));
        }
    }

    [Fact]
    public void SendRequestReturnsWhenNoAlarmListens()
    {
        new IpcClient(m => { }).SendRequest("alarm_update_test_" + Guid.NewGuid().ToString("N"), "ExitForUpdate");
    }

    [Fact]
    public void ReleaseListReadsTheStatusThenOneVersionAndDatePerLine()
    {
        var list = new ReleaseList("released\r\n3.2.0.0 2025-06-01\r\n1.0.0\t2024-12-24");
        Assert.Equal("released", list.Status);
        Assert.Equal(new[] { "3.2.0.0", "1.0.0" }, list.Entries.Select(e => e.Version.ToFullString()));
        Assert.Equal(new DateTime(2024, 12, 24), list.Entries[1].Date);
        Assert.Empty(new ReleaseList("closed").Entries);
        Assert.Throws<FormatException>(() => new ReleaseList("released\n3.2.0.0"));
        Assert.Throws<FormatException>(() => new ReleaseList("released\n3.2.0.0 01/06/2025"));
    }

    [Fact]
    public void VersionInfoKeepsEveryPartAndShowsItWithoutTrailingZeros()
    {
        Assert.Equal("3.1.0.0", new VersionInfo("3.1.0.0").ToFullString());
        Assert.Equal("3.1", new VersionInfo("3.1.0.0").ToDisplayString());
        Assert.Equal("3.0.2", new VersionInfo(" 3.0.2 ").ToDisplayString());
        Assert.Throws<FormatException>(() => new VersionInfo("3.1-beta"));
    }
}
