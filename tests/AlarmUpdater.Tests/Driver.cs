// Runs the updater in this process, as its Main does (-continue), with its paths in a test folder,
// and does what the test asks: AlarmUpdater.Tests.exe <folder> quit|close|launch|crash.
// Started as alarm.exe, alarm_crp.exe or alarm_update.exe (fewer arguments), it notes how it was started.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.AlarmUpdater;

public static class Driver
{
    public static void Main(string[] args)
    {
        if (args.Length < 2)
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "started.txt"),
                Path.GetFileName(Assembly.GetEntryAssembly().Location) + " " + string.Join(" ", args));
        else
            Drive(args[0], args[1]);
    }

    static void Drive(string folder, string action)
    {
        UpdaterTests.UseFolder(folder);
        new Thread(() => Act(action)) { IsBackground = true }.Start();
        typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-continue" } });
    }

    static void Act(string action)
    {
        UpdateDialog versions = UpdaterTests.Dialog<UpdateDialog>("ui_vermgr");
        WaitFor(versions, () => versions.UpdateButton.Enabled);
        if (action == "quit") versions.BeginInvoke(new MethodInvoker(versions.QuitButton.PerformClick));
        if (action == "close") versions.BeginInvoke(new MethodInvoker(versions.Close));
        if (action == "crash")
        {
            // an exception in the UI thread
            versions.BeginInvoke(new MethodInvoker(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 10 };
                timer.Tick += (s, e) => { timer.Stop(); throw new InvalidOperationException("driver crash"); };
                timer.Start();
            }));
            // the crash handler's message box
            while (!File.Exists(Path.Combine(AppPaths.StartupPath, "error_alarm_update.log"))) Thread.Sleep(50);
            Thread.Sleep(500);
            versions.BeginInvoke(new MethodInvoker(() =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f != versions && !(f is ProgressDialog)) { f.Close(); return; }
            }));
        }
        if (action == "launch")
        {
            versions.BeginInvoke(new MethodInvoker(versions.UpdateButton.PerformClick));
            ProgressDialog progress = UpdaterTests.Dialog<ProgressDialog>("ui_instmgr");
            WaitFor(progress, () => progress.LaunchButton.Enabled);
            progress.BeginInvoke(new MethodInvoker(progress.LaunchButton.PerformClick));
        }
    }

    static void WaitFor(Control c, Func<bool> done)
    {
        while (!(bool)c.Invoke(done)) Thread.Sleep(50);
    }
}
