/*
 * Holds the paths, encodings and scrub patterns that the reporter shares, and starts the process.
 * Main lets one instance run at a time and takes the product name and log subfolder from the
 * command line. It then calls EnsureSettingsAccess so the settings and history paths point at a
 * writable folder, creates ErrorReporter, and runs a message loop with no main form. The forms end
 * the run by calling Exit, which stops the whole process.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AlarmReporting {
    ////////////////////////////////////////
    // 定数、アプリケーションパスの初期化処理
    ////////////////////////////////////////
    internal static class AppEnvironment
    {
        ////////////////////////////////////////
        // 基本情報
        ////////////////////////////////////////
        public static string UpdateUrl = "http://updates.example/programs/eewa3_x64/";

        ////////////////////////////////////////
        // 基本パスの設定
        ////////////////////////////////////////
        public static string StartupFolder = Application.StartupPath;    // CRPのルート
        public static string DataFolder = StartupFolder;
        /// <summary>
        /// These are computed once from DataFolder when the class initializes, so a later change to
        /// DataFolder does not move them; EnsureSettingsAccess rebuilds both itself.
        /// </summary>
        public static string SettingsPath = Path.Combine(DataFolder, "settings.xml");     // 設定ファイル
        public static string HistoryPath = Path.Combine(DataFolder, "history.xml");       // 履歴ファイル

        ////////////////////////////////////////
        // 基本パスの初期化
        ////////////////////////////////////////
        public static string SupportFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "WEATHERNEWS INC" + Path.DirectorySeparatorChar + "The Last 10-Second" + Path.DirectorySeparatorChar + "etc";
        public static string CustomerFilePath = Path.Combine(SupportFolder, "Customer.xml");
        public static Encoding ShiftJisEncoding = Encoding.GetEncoding("shift_jis");

        public static char[] TrimChars = new char[] {' ', '\n', '\r', '\t'};
        
        ////////////////////////////////////////
        // エラーアップロード時に消す情報
        ////////////////////////////////////////
        public static string[] SensitiveTagNames = new string[]
        {
            "Mail_From",
            "Mail_To",
            "Mail_Bcc",
            "[^>]*?_Username",
            "[^>]*?_Password"
        };

        /// <summary>
        /// Each entry is a regex fragment that ErrorReporter places inside a named tag group; this
        /// one matches history elements whose names end in _U.
        /// </summary>
        public static string[] UserTagNames = new string[]
        {
            "[^>]*?_U"
        };

        private static Mutex mutex;

        ////////////////////////////////////////
        // 起動関数
        ////////////////////////////////////////
        [STAThread]
        static void Main(string[] args)
        {
            string szProductName = string.Empty;
            string szLogFolder = string.Empty;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            mutex = new Mutex(false, "eewa_v3_alarm_crp");
            // A zero timeout never blocks: WaitOne returns false at once when another process
            // already owns the named mutex, and this copy then quits without showing anything.
            if (!mutex.WaitOne(0, false))
            {
                return;
            }
            
            // args[0] names the product whose exe and error log are read, and the optional args[1]
            // is a log subfolder under DataFolder; with no arguments both stay empty.
            if (args.Length != 0)
            {
                szProductName = args[0];
                if (args.Length > 1)
                {
                    szLogFolder = args[1];
                }
            }

            // エラー報告処理を開始
            EnsureSettingsAccess();
            new ErrorReporter(szProductName, szLogFolder);
            Application.Run();

            mutex.ReleaseMutex();
            mutex.Close();
        }

        /// <summary>
        /// Probes write access to SettingsPath by opening it read-write, or by creating and then
        /// deleting it when it is absent. Any exception moves DataFolder under the roaming
        /// application data folder and rebuilds both paths, which is why Main calls this before
        /// ErrorReporter reads them.
        /// </summary>
        public static void EnsureSettingsAccess()
        {
            try
            {
                if(File.Exists(SettingsPath))
                {
                    using (FileStream objFileStream = new FileStream(SettingsPath, FileMode.Open, FileAccess.ReadWrite))
                    {
                        // 書き込み可能のときの処理
                    }
                }
                else
                {
                    using (FileStream objFileStream = new FileStream(SettingsPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        // すぐに処理を抜けるので中身は空
                    }
                    File.Delete(SettingsPath);
                }
            }
            catch
            {
                DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "緊急地震速報アラーム+ MSP版");
                SettingsPath = Path.Combine(DataFolder, "settings.xml");
                HistoryPath = Path.Combine(DataFolder, "history.xml");
            }            

            return;
        }

        ////////////////////////////////////////
        // アプリケーションの終了
        ////////////////////////////////////////
        public static void Exit(int nExitCode)
        {
            Environment.Exit(nExitCode);
        }
    }
}
