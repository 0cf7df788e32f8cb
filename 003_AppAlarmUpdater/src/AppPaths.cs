/*
 * Holds process-wide static paths and environment details for the updater. The static fields are
 * set once when the class is first used, in the order they are written, so each path can build on
 * the one above it: the program, temp and download folders start at the startup folder, and the
 * customer file sits under local application data. Initialize fills the architecture, OS label and
 * hardware identifier, which stay empty until it runs. SetUpTempPaths later moves the program
 * folder up one level and rebuilds the temp and download folders under it. The second namespace
 * passes the customer file path on to other code.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Management;

namespace App.AlarmUpdater
{
    // プログラム共通情報クラス
    class AppPaths
    {
        // 共通値
        public static Encoding ShiftJisEncoding = Encoding.GetEncoding("Shift-JIS");                                         // ダウンロード設定ファイル文字エンコーディング

        // 固定変数
        public static string UpdateUrl = @"http://updates.example/programs/eewa3/";                                           // アップデート配布先パス
        /// <summary>
        /// Read once when the type is initialized; BaseDirectory, ProgramDirectory and the folders
        /// below copy or build on it, so it must stay above them.
        /// </summary>
        public static string StartupPath = Application.StartupPath;                                                              // アップデート対象プログラムの存在パス（開始）
        public static string BaseDirectory = StartupPath;
        public static string ProgramDirectory = StartupPath;                                                             // アップデート対象プログラムの存在パス
        /// <summary>
        /// Example: a startup folder of C:\App gives C:\App\tmp here and C:\App\tmp\zip for
        /// DownloadDirectory; SetUpTempPaths rebuilds both.
        /// </summary>
        public static string TempDirectory = Path.Combine(ProgramDirectory, "tmp");                                    // アップデートファイルのダウンロード先パス
        public static string DownloadDirectory = Path.Combine(TempDirectory, "zip");                                        // 解凍先パス
        /// <summary>
        /// Built by joining pieces with the platform separator under the local application data
        /// folder; SetUpTempPaths does not touch it, so the customer file path stays fixed.
        /// </summary>
        public static string DataRootDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "WEATHERNEWS INC" + Path.DirectorySeparatorChar + "The Last 10-Second" + Path.DirectorySeparatorChar + "etc";
        public static string CustomerFilePath = DataRootDirectory + Path.DirectorySeparatorChar + "Customer.xml";                                              // Customer.xml が存在するパス
        public static char[] TrimChars = new char[] { ' ', '\n', '\r', '\t' };                                      // Trim 対象文字
        /// <summary>
        /// Unlike TrimChars, this set holds only CR and LF, so spaces and tabs are kept.
        /// </summary>
        public static char[] NewlineChars = new char[] { '\n', '\r' };                                                         // Trim 対象文字（config.ini 用）

        // 最新版バージョン情報ファイル
        public static VersionInfo ProductVersionInfo = new VersionInfo(Application.ProductVersion);                                               // 最新版バージョン情報

        // OS
        public static string OsName = "";
        /// <summary>
        /// Empty until Initialize runs.
        /// </summary>
        public static string Architecture = "";
        public static string HardwareId = "";

        /// <summary>
        /// Maps the platform and major/minor version to a short label, then adds the full version
        /// string in parentheses; for example, Win32NT 6.1 gives "7(" + VersionString + ")".
        /// </summary>
        static private string GetOsName()
        {
            string info = "";

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            switch (pid)
            {
                case PlatformID.Win32NT:
                    info = "NT";
                    // A major/minor pair not listed here leaves the label as "NT".
                    switch (os.Version.Major)
                    {
                        case 3:
                            switch (os.Version.Minor)
                            {
                                case 0:
                                    info = "NT3";
                                    break;
                                case 1:
                                    info = "NT3.1";
                                    break;
                                case 5:
                                    info = "NT3.5";
                                    break;
                                case 51:
                                    info = "NT3.51";
                                    break;
                            }
                            break;
                        case 4:
                            if (os.Version.Minor == 0)
                            {
                                info = "NT4.0";
                            }
                            break;
                        case 5:
                            switch (os.Version.Minor)
                            {
                                case 0:
                                    info = "2000";
                                    break;
                                case 1:
                                    info = "XP";
                                    break;
                            }
                            break;
                        case 6:
                            switch (os.Version.Minor)
                            {
                                case 0:
                                    info = "Vista";
                                    break;
                                case 1:
                                    info = "7";
                                    break;
                                case 2:
                                    info = "8";
                                    break;
                                case 3:
                                    info = "8.1";
                                    break;
                            }
                            break;
                        // Major 10 covers both 10 and 11, so the build number decides: build 19045
                        // gives "10", and build 22621 gives "11".
                        case 10:
                            // 8.1 より後の OS は build ベースで判断する
                            if (os.Version.Build < 22000)
                            {
                                info = "10";
                            }
                            else
                            {
                                info = "11";
                            }
                            break;
                    }
                    break;
                // A major version below 4, or a minor version not listed, leaves the label as
                // "95".
                case PlatformID.Win32Windows:
                    info = "95";
                    if (os.Version.Major >= 4)
                    {
                        switch (os.Version.Minor)
                        {
                            case 0:
                                info = "95";
                                break;
                            case 10:
                                info = "98";
                                break;
                            case 90:
                                info = "Me";
                                break;
                        }
                    }
                    break;
                case PlatformID.Win32S:
                    info = "Win32s";
                    break;
                default:
                    // Any other platform is labelled "_", but it still gets the version suffix.
                    info = "_";
                    break;
            }

            // バージョン付記
            info = info + "(" + os.VersionString + ")";

            return info;
        }

        /// <summary>
        /// Joins five properties of each ComputerSystemProduct instance with commas, for example
        /// "serial,name,uuid,vendor,version"; a null property adds nothing but keeps its comma.
        /// Several instances are joined with no separator between them. Any exception is swallowed,
        /// so the result is whatever was built so far, or an empty string.
        /// </summary>
        static private string GetHardwareId()
        {
            string info = "";

            try
            {
                ManagementClass mc_cs = new ManagementClass("Win32_ComputerSystemProduct");
                ManagementObjectCollection moc_cs = mc_cs.GetInstances();
                foreach (ManagementObject mbo_cs in moc_cs)
                {
                    // BIOS (UEFI) のシリアル番号
                    info = info + mbo_cs["IdentifyingNumber"]?.ToString() + ",";

                    // ハードウェア名称
                    info = info + mbo_cs["Name"]?.ToString() + ",";

                    // マシンごとに異なる、整列されてない数値
                    info = info + mbo_cs["UUID"]?.ToString() + ",";

                    info = info + mbo_cs["Vendor"]?.ToString() + ",";

                    info += mbo_cs["Version"]?.ToString();
                }
            }
            catch (Exception)
            {
            }

            return info;
        }

        /// <summary>
        /// Call this before reading OsName, Architecture or HardwareId. Is64BitOperatingSystem
        /// describes the OS, not the process, so a 32-bit process on 64-bit Windows still reports
        /// "x64".
        /// </summary>
        static public void Initialize()
        {
            if (Environment.Is64BitOperatingSystem)
            {
                Architecture = "x64";
            }
            else
            {
                Architecture = "x86";
            }
            OsName = GetOsName();
            HardwareId = GetHardwareId();
        }

        static public void SetUpTempPaths()
        {
            ProgramDirectory = Path.GetDirectoryName(StartupPath);
            TempDirectory = Path.Combine(ProgramDirectory, "tmp");
            DownloadDirectory = Path.Combine(TempDirectory, "zip");
        }
    }
}

namespace AlarmReporting
{
    // 共有する設定リーダー (002 の SettingsLoader.cs) が読む Customer.xml のパス
    static class AppEnvironment
    {
        /// <summary>
        /// Reads the field on every access, so callers always get the current value.
        /// </summary>
        public static string CustomerFilePath { get { return App.AlarmUpdater.AppPaths.CustomerFilePath; } }
    }
}
