/*
 * Loads proxy settings from the customer file into a ConfigReader. It returns defaults (proxy off,
 * port 0, empty address) when the file is missing, empty or fails to parse.
 */
using System;
using System.IO;
using System.Xml;

namespace AlarmReporting {
    ////////////////////////////////////////
    // SettingsLoaderクラス
    ////////////////////////////////////////
    internal class SettingsLoader
    {
        private static object fileLock = new object();

        ////////////////////////////////////////
        // 設定ファイルを読み込む
        ////////////////////////////////////////
        public static ConfigReader Load()
        {
            ConfigReader objReturn;
            objReturn = new ConfigReader();

            try
            {
                // 設定ファイルの存在チェック
                FileInfo info = new FileInfo(AppEnvironment.CustomerFilePath);
                // File.Exists is tested first, so info.Length, which throws for a missing file, is
                // read only when the file is there.
                if (!File.Exists(AppEnvironment.CustomerFilePath) || info.Length < 1)
                {
                    // 終了判定
                    return objReturn;
                }

                lock (fileLock)
                {
                    // xmlファイルを読み込む
                    using (FileStream fs = new FileStream(AppEnvironment.CustomerFilePath, FileMode.Open, FileAccess.Read))
                    using (XmlTextReader xr = new XmlTextReader(fs))
                    {
                        // A null resolver stops the reader from fetching external DTDs or
                        // entities.
                        xr.XmlResolver = null;
                        // The bool result is ignored, so values read before a failure are kept.
                        objReturn.ReadConfig(xr);
                    }
                }
            }
            catch (Exception)
            {
            }

            return objReturn;
        }
    }
}
