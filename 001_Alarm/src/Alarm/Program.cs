using System;
using System.Windows.Forms;

namespace Alarm
{
    /// <summary>
    /// Starts the alarm clock. The switch "/t", which the start-with-Windows entry
    /// (AlarmRegistry.StartWithWindows) writes after the program's path, starts it in the tray.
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
        }
    }
}
