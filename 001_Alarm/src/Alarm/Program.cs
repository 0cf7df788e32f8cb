using System;
using System.Windows.Forms;

namespace Alarm
{
    /// <summary>
    /// Starts the alarm clock. The switch "/t", which the start-with-Windows entry
    /// (AlarmRegistry.StartWithWindows) writes after the program's path, starts it in the tray.
    /// An update downloaded by the Update dialog is started once the main window has closed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Started in the tray?
            bool startedInTray = Array.Exists(args, a => string.Equals(a, "/t", StringComparison.OrdinalIgnoreCase));

            Application.Run(new AlarmMain(startedInTray));

            //An accepted update closed the window: start the downloaded file.
            if (AlarmMain.patchToApply)
                System.Diagnostics.Process.Start(Update.LocalFile);
        }
    }
}
