/*
 * Gathers a crashed product's error log, settings and history, strips personal values from them,
 * and uploads them as one multipart POST. The constructor loads proxy settings into the static
 * Config, builds both forms on the UI thread and queues the prompt. When the user submits,
 * backgroundProc runs SendReport on a worker thread. SendReport fills the shared files list
 * through addFormField, asks the server for the upload address, then posts the list. It reports
 * each stage to the progress form through BeginInvoke, because the forms belong to the UI thread.
 * A missing error log stops the send, while missing or unreadable settings and history files are
 * simply left out.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Collections;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Diagnostics;

namespace AlarmReporting {
    ////////////////////////////////////////
    // エラー送信クラス
    ////////////////////////////////////////
    internal class ErrorReporter
    {
        private ErrorForm errorForm;                                // 送信確認フォーム
        private ProgressForm formProgressBar;
        /// <summary>
        /// This is static so that getIp and postToSite can read the proxy settings; when the
        /// customer file is missing or unreadable it holds defaults with the proxy disabled.
        /// </summary>
        public static ConfigReader Config;                          // 設定値クラス
        private string szProductName = string.Empty;                // 対象製品のプロセス名
        private string szLogFolder = string.Empty;                  // ログのフォルダ名
        /// <summary>
        /// Each entry is one complete multipart part stored as bytes: its header lines, a blank
        /// line, then the file content. postToSite writes the entries in the order they were added.
        /// </summary>
        private ArrayList files = new ArrayList();

        ////////////////////////////////////////
        // コンストラクタ
        ////////////////////////////////////////
        public ErrorReporter(string szProductName, string szLogFolder)
        {
            this.szProductName = szProductName;
            this.szLogFolder = szLogFolder;

            // 設定の読み込み
            Config = SettingsLoader.Load();

            // 送信確認（バックグラウンドで動作を行うフォームメソッドを指定）
            errorForm = new ErrorForm(new ErrorForm.SubmitCallback(backgroundProc));

            // 送信完了確認
            formProgressBar = new ProgressForm();

            // The call is queued rather than made directly, so the prompt appears on the UI thread
            // once Application.Run starts processing messages.
            errorForm.BeginInvoke(new MethodInvoker(showErrorView));
        }

        ////////////////////////////////////////
        // バックグラウンドで動作を行うフォームメソッドを別スレッドで実行する
        ////////////////////////////////////////
        private void backgroundProc()
        {
            // 送信処理を別スレッドで実行
            Thread othread = new Thread(new ThreadStart(SendReport));
            // As a background thread it does not keep the process alive. Join makes the delegate
            // call, and so SubmitCompleted, end only after SendReport has returned.
            othread.IsBackground = true;
            othread.Start();
            othread.Join();
        }

        ////////////////////////////////////////
        // バックグラウンドで動作を行うフォームメソッド 
        ////////////////////////////////////////
        public void SendReport()
        {
            DateTime dtNow = DateTime.Now;
            CultureInfo objCultureInfo = new CultureInfo("en-US");
            // The fixed en-US culture keeps the stamp independent of the user's culture. The stamp
            // goes into every upload name, as in error_<product>_<stamp>.log.
            string szValue = dtNow.ToString("yyyy.MM.dd._HH.mm.ss", objCultureInfo);

            Encoding utf8 = Encoding.UTF8;
            try
            {
                // プログレスバー表示開始
                formProgressBar.BeginInvoke(new MethodInvoker(showFormProgressBar));

                string szFolderPath = AppEnvironment.DataFolder;
                // error_product.log存在チェック
                if (!File.Exists(Path.Combine(szFolderPath + (szLogFolder.Equals(string.Empty) ? "" : Path.DirectorySeparatorChar + szLogFolder), "error_" + szProductName + ".log")))
                {
                    return;
                }

                string szProductVersion;
                // This is null when <product>.exe is missing from the startup folder or its
                // version cannot be read, and that also stops the send.
                szProductVersion = readVersion(szProductName);
                if (szProductVersion == null)
                {
                    return;
                }

                string szBody = readEnvText(szProductName, szProductVersion);
                if (null == szBody)
                {
                    return;
                }

                // The error log is uploaded with the environment text and a CRLF placed in front
                // of its content, under a name that carries the timestamp.
                szFolderPath = AppEnvironment.DataFolder;

                // エラーログを環境情報付きで送信用に追加
                addFormField(
                    Path.Combine(szFolderPath + (szLogFolder.Equals(string.Empty) ? "" : Path.DirectorySeparatorChar + szLogFolder), "error_" + szProductName + ".log"),
                    "error_" + szProductName + "_" + szValue + ".log",
                    szBody + "\r\n", utf8);

                // 設定ファイルの個人情報を削除して送信用に追加
                string[,] f_patterns = new string[AppEnvironment.SensitiveTagNames.Length, 2];
                // Each iteration writes only its own row, so filling the rows in parallel does not
                // conflict, and row order still matches SensitiveTagNames.
                Parallel.For(0, AppEnvironment.SensitiveTagNames.Length, i =>
                {
                    // With the fragment [^>]*?_Password, the pattern matches an element whose name
                    // ends in _Password and whose content contains no '<'; \k<tag> requires the
                    // closing tag to carry the same name. Example: <Smtp_Password> xyz
                    // </Smtp_Password> becomes <Smtp_Password /><!-- Replaced -->.
                    f_patterns[i, 0] = "<\\s*(?<tag>" + AppEnvironment.SensitiveTagNames[i] + ")\\s*>\\s*[^<]*?\\s*<\\s*/\\k<tag>\\s*>";
                    f_patterns[i, 1] = "<${tag} /><!-- Replaced -->";
                });
                // The upload name takes its file part from SettingsPath, giving
                // error_<product>_<stamp>_settings.xml; the path may have been moved by
                // EnsureSettingsAccess.
                addFormField(AppEnvironment.SettingsPath, "error_" + szProductName + "_" + szValue + "_" + Path.GetFileName(AppEnvironment.SettingsPath), f_patterns, RegexOptions.Singleline, utf8);

                // 履歴ファイルの個人情報を削除して送信用に追加
                string[,] h_patterns = new string[AppEnvironment.UserTagNames.Length, 2];
                // The history file gets the same scrubbing, using the patterns built from
                // UserTagNames.
                Parallel.For(0, AppEnvironment.UserTagNames.Length, i =>
                {
                    h_patterns[i, 0] = "<\\s*(?<tag>" + AppEnvironment.UserTagNames[i] + ")\\s*>\\s*[^<]*?\\s*<\\s*/\\k<tag>\\s*>";
                    h_patterns[i, 1] = "<${tag} /><!-- Replaced -->";
                });
                addFormField(AppEnvironment.HistoryPath, "error_" + szProductName + "_" + szValue + "_" + Path.GetFileName(AppEnvironment.HistoryPath), h_patterns, RegexOptions.Singleline, utf8);
                
                // 送信先を取得
                string szIp;
                // getIp returns null on any failure to fetch or parse the location reply, and the
                // send then ends marked as failed.
                if ((szIp = getIp()) == null)
                {
                    formProgressBar.BeginInvoke(new MethodInvoker(showFormProgressBarFailed));
                    return;
                }
                // The bar moves to 50% once the destination is known, before any file is posted.
                formProgressBar.BeginInvoke(new MethodInvoker(showFormProgressBarHalfway));

                // postToSite reports success only when the POST and the reading of the reply both
                // finish without an exception.
                if (!postToSite(szIp, szProductName, szBody))
                {
                    formProgressBar.BeginInvoke(new MethodInvoker(showFormProgressBarFailed));
                    return;
                }
                formProgressBar.BeginInvoke(new MethodInvoker(showFormProgressBarSucceeded));
            }
            catch (Exception)
            {
                // Exceptions that the helpers do not handle themselves end the send here, shown as
                // a failure on the progress form.
                formProgressBar.BeginInvoke(new MethodInvoker(showFormProgressBarFailed));
            }
        }


        ////////////////////////////////////////
        // 環境情報のテキストを作成
        ////////////////////////////////////////
        private string readEnvText(string szProcName, string szProductVersion)
        {
            // Builds CRLF-ended "Key: value" lines, with a blank line after the product block and
            // another at the end. The output starts as "Product: <name>\r\nProductVersion:
            // <ver>\r\n\r\nOS: Windows 10(<VersionString>) 64bit\r\n". The hardware lines appear
            // only when WMI returns a Win32_ComputerSystemProduct instance.
            string szBody = "";
            szBody += toWriteBody("Product", szProcName);
            szBody += toWriteBody("ProductVersion", szProductVersion);
            szBody += "\r\n";
            szBody += toWriteBody("OS", "Windows " + readOsName() + " " + (Environment.Is64BitOperatingSystem ? "64bit" : "32bit"));
            szBody += toWriteBody("OSString", Environment.OSVersion.VersionString);

            ManagementObject obj = null;
            if((obj = GetComputerSystemProductObject()) != null)
            {
                // A null WMI property value becomes an empty value after the colon, because string
                // concatenation treats null as empty.
                szBody += toWriteBody("IdentifyingNumber", (string)obj["IdentifyingNumber"]);
                szBody += toWriteBody("Name", (string)obj["Name"]);
                szBody += toWriteBody("UUID", (string)obj["UUID"]);
                szBody += toWriteBody("Vendor", (string)obj["Vendor"]);
                szBody += toWriteBody("Version", (string)obj["Version"]);
            }

            szBody += "\r\n";
            return szBody;
        }

        private string toWriteBody(String szKey, String szInfo)
        {
            return szKey + ": " + szInfo + "\r\n";
        }

        /// <summary>
        /// Maps the platform and version numbers to a short name and appends the full VersionString
        /// in parentheses. Example: Win32NT with Major 6 and Minor 1 gives "7(" + VersionString +
        /// ")". A combination not listed keeps the fallback set on entering its branch, "NT" or
        /// "95", and an unknown platform gives "_".
        /// </summary>
        private static string readOsName()
        {
            string szOsName = "";
            OperatingSystem szOSVersion = Environment.OSVersion;

            switch (szOSVersion.Platform)
            {
                case PlatformID.Win32Windows:
                    szOsName = "95";
                    if (szOSVersion.Version.Major >= 4)
                    {
                        switch (szOSVersion.Version.Minor)
                        {
                            case 0:
                                szOsName = "95";
                                break;
                            case 10:
                                szOsName = "98";
                                break;
                            case 90:
                                szOsName = "Me";
                                break;
                        }
                    }
                    break;

                case PlatformID.Win32NT:
                    szOsName = "NT";
                    switch (szOSVersion.Version.Major)
                    {
                        case 3:
                            switch (szOSVersion.Version.Minor)
                            {
                                case 0:
                                    szOsName = "NT3";
                                    break;
                                case 1:
                                    szOsName = "NT3.1";
                                    break;
                                case 5:
                                    szOsName = "NT3.5";
                                    break;
                                case 51:
                                    szOsName = "NT3.51";
                                    break;
                            }
                            break;

                        case 4:
                            if (szOSVersion.Version.Minor == 0)
                            {
                                szOsName = "NT4.0";
                            }
                            break;

                        case 5:
                            switch (szOSVersion.Version.Minor)
                            {
                                case 0:
                                    szOsName = "2000";
                                    break;
                                case 1:
                                    szOsName = "XP";
                                    break;
                            }
                            break;

                        case 6:
                            switch (szOSVersion.Version.Minor)
                            {
                                case 0:
                                    szOsName = "Vista";
                                    break;
                                case 1:
                                    szOsName = "7";
                                    break;
                                case 2:
                                    szOsName = "8";
                                    break;
                                case 3:
                                    szOsName = "8.1";
                                    break;
                            }
                            break;

                        case 10:
                            // Major version 10 covers both releases; builds from 22000 up are
                            // named 11, so build 22631 gives "11".
                            if (szOSVersion.Version.Build < 22000)
                            {
                                szOsName = "10";
                            }
                            else
                            {
                                szOsName = "11";
                            }
                            break;
                    }
                    break;
                case PlatformID.Win32S:
                    szOsName = "Win32s";
                    break;
                default:
                    szOsName = "_";
                    break;
            }

            szOsName = szOsName + "(" + szOSVersion.VersionString + ")";

            return szOsName;
        }

        /// <summary>
        /// Returns the first instance that WMI enumerates, or null when there is none or the query
        /// throws; readEnvText then omits the hardware lines.
        /// </summary>
        private ManagementObject GetComputerSystemProductObject()
        {
            try
            {
                ManagementClass objClass = new ManagementClass("Win32_ComputerSystemProduct");
                foreach (ManagementObject obj in objClass.GetInstances())
                {
                    return obj;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Reads ProductVersion from &lt;name&gt;.exe in the startup folder, not in DataFolder, and
        /// returns null when the file is absent or reading fails.
        /// </summary>
        private string readVersion(String szProcName)
        {
            string szReturn = null;

            try
            {
                if (File.Exists(Path.Combine(AppEnvironment.StartupFolder, szProcName + ".exe")))
                {
                    szReturn = FileVersionInfo.GetVersionInfo(Path.Combine(AppEnvironment.StartupFolder, szProcName + ".exe")).ProductVersion;
                }
            }
            catch (Exception)
            {
            }

            return(szReturn);
        }

        /// <summary>
        /// Fetches crash/location.php under UpdateUrl, going through the configured proxy when it
        /// is enabled. It builds the upload URL from the first two lines of the reply, each trimmed
        /// of TrimChars, joined by "?". Example: the reply "A\nB\n" gives "A?B".
        /// </summary>
        private string getIp()
        {
            string szVal;
            string szReturn = null;

            try
            {
                using (WebClient objWc = new WebClient())
                {
                    objWc.Headers.Add("user-agent", "eewa3_crp v" + Application.ProductVersion);
                    if (Config.Server.Enabled)
                    {
                        objWc.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
                    }

                    using (Stream objStream = objWc.OpenRead(AppEnvironment.UpdateUrl + "crash/location.php"))
                    using (StreamReader objStreamReader = new StreamReader(objStream, System.Text.Encoding.ASCII)) {
                        szVal = objStreamReader.ReadToEnd();
                    }

                    string[] val_arr = szVal.Split('\n');
                    szReturn = val_arr[0].Trim(AppEnvironment.TrimChars);
                    // A reply with fewer than two lines makes val_arr[1] throw; the exception is
                    // caught below and null is returned.
                    szReturn = szReturn + "?" + val_arr[1].Trim(AppEnvironment.TrimChars);
                }
            }
            catch (Exception)
            {
            }

            return szReturn;
        }

        /// <summary>
        /// Sends the files list as multipart/form-data and returns false on any exception,
        /// including the error status that GetResponse throws for a failed request.
        /// </summary>
        private bool postToSite(string stUploadUrl, string szkeyval, string szContent)
        {
            DateTime dtNow = DateTime.Now;
            SHA256Managed crypto = new SHA256Managed();
            // Hashes the tick count and the time with SHA-256. BitConverter gives 32 hex pairs
            // joined by hyphens, and removing the hyphens leaves a 64-character lowercase
            // boundary.
            string szBoundary = BitConverter.ToString(crypto.ComputeHash(Encoding.UTF8.GetBytes(Environment.TickCount.ToString() + dtNow.ToString("yyyy.MM.dd._HH.mm.ss", null)))).ToLower().Replace("-", "");
            int nContentLength = 0;

            try
            {
                HttpWebRequest objHttpWebRequest = (HttpWebRequest)WebRequest.Create(stUploadUrl);
                objHttpWebRequest.UserAgent = "eewa3_crp v" + Application.ProductVersion;
                if (Config.Server.Enabled)
                {
                    objHttpWebRequest.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
                }

                objHttpWebRequest.Method = "POST";
                objHttpWebRequest.ContentType = "multipart/form-data; boundary=" + szBoundary;

                // 取得したすべてのバイト数を取得する
                byte[] szFileHeaderBytes = Encoding.UTF8.GetBytes("--" + szBoundary);
                byte[] szNewline = Encoding.UTF8.GetBytes("\r\n");
                // Written after the last boundary line, these bytes complete the closing delimiter
                // "--boundary--" and end the body with a CRLF.
                byte[] szFooterBytes = Encoding.UTF8.GetBytes("--\r\n");
                // ContentLength must equal exactly what the writing loop below emits, so the two
                // loops have to change together. A boundary line is 2 + 64 = 66 bytes, so two
                // parts of 300 and 500 bytes give 66 + (2+300+2+66) + (2+500+2+66) + 4 = 1010.
                nContentLength += szFileHeaderBytes.Length;
                for (int i = 0; i < files.Count; i++)
                {
                    nContentLength += szNewline.Length;
                    nContentLength += ((byte[])files[i]).Length;
                    nContentLength += szNewline.Length;
                    nContentLength += szFileHeaderBytes.Length;
                }
                nContentLength += szFooterBytes.Length;
                objHttpWebRequest.ContentLength = nContentLength;

                using (Stream objRequestStream = objHttpWebRequest.GetRequestStream())
                {
                    // The body is --boundary, then for each part a CRLF, the part bytes, a CRLF
                    // and --boundary, and finally "--" with a CRLF. With an empty list the body is
                    // only "--boundary--\r\n".
                    objRequestStream.Write(szFileHeaderBytes, 0, szFileHeaderBytes.Length);
                    for (int i = 0; i < files.Count; i++)
                    {
                        objRequestStream.Write(szNewline, 0, szNewline.Length);
                        objRequestStream.Write((byte[])files[i], 0, ((byte[])files[i]).Length);
                        objRequestStream.Write(szNewline, 0, szNewline.Length);
                        objRequestStream.Write(szFileHeaderBytes, 0, szFileHeaderBytes.Length);
                    }
                    objRequestStream.Write(szFooterBytes, 0, szFooterBytes.Length);
                }

                using (HttpWebResponse objHttpWebResponse = (HttpWebResponse)objHttpWebRequest.GetResponse())
                using (Stream objResStream = objHttpWebResponse.GetResponseStream())
                using (StreamReader objStreamReader = new StreamReader(objResStream, AppEnvironment.ShiftJisEncoding)) {
                    // The reply text is read as Shift_JIS and discarded; only finishing without an
                    // exception counts as success.
                    objStreamReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a file as an octet-stream part with its bytes unchanged; a missing file or a read
        /// error adds nothing to the list.
        /// </summary>
        private void addFormField(string szFilePath, string szUploadName, Encoding headerEncoding)
        {
            string fileHeader = "";

            if (!File.Exists(szFilePath))
            {
                return;
            }

            try
            {
                // The field name file[] puts every part under the same array field, with
                // szUploadName as its file name. The double CRLF at the end of the header supplies
                // the blank line that separates header from content.
                fileHeader = fileHeader + "Content-Disposition: form-data; name=\"file[]\"; filename=\"" + szUploadName + "\"\r\n";
                fileHeader += "Content-Type: application/octet-stream\r\n";
                fileHeader += "Content-Transfer-Encoding: binary\r\n\r\n";
                byte[] fileHeaderBytes = headerEncoding.GetBytes(fileHeader);

                byte[] szBytes = null;
                // バイナリデータ読み込む
                using (FileStream objFileStream = new FileStream(szFilePath, FileMode.Open, FileAccess.Read))
                {
                    // バイナリで取得する
                    szBytes = new byte[objFileStream.Length];
                    objFileStream.Read(szBytes, 0, szBytes.Length);
                }

                // 取得したすべてのバイト数を取得する
                byte[] szMaterByte = new byte[fileHeaderBytes.Length + szBytes.Length];
                fileHeaderBytes.CopyTo(szMaterByte, 0);
                szBytes.CopyTo(szMaterByte, fileHeaderBytes.Length);

                files.Add(szMaterByte);
            }
            catch (Exception)
            {
            }
        }

        // 先頭にテキストを付けてポスト
        private void addFormField(string szFilePath, string szUploadName, string headerVal, Encoding headerEncoding)
        {
            // Places headerVal in front of the file's text, then encodes both with the encoding
            // the reader detected. A missing file or a read error adds nothing.
            string fileHeader = "";
            string textData = "";

            Encoding encoding = null;

            if (!File.Exists(szFilePath))
            {
                return;
            }

            try
            {
                fileHeader = fileHeader + "Content-Disposition: form-data; name=\"file[]\"; filename=\"" + szUploadName + "\"\r\n";
                fileHeader += "Content-Type: application/octet-stream\r\n";
                fileHeader += "Content-Transfer-Encoding: binary\r\n\r\n";
                byte[] fileHeaderBytes = headerEncoding.GetBytes(fileHeader);

                byte[] fileMergedBytes = null;
                // テキストファイルを読み込む
                using (StreamReader f_sr = new StreamReader(szFilePath))
                {
                    //文字コードを取得
                    textData = f_sr.ReadToEnd();
                    // CurrentEncoding is read after ReadToEnd because the reader settles on an
                    // encoding only after looking at the start of the file: a byte order mark sets
                    // it, and otherwise it stays UTF-8. GetBytes writes no byte order mark, so a
                    // mark present in the file is not carried into the upload.
                    encoding = f_sr.CurrentEncoding;
                }

                //  値を配置
                fileMergedBytes = encoding.GetBytes(headerVal + textData);

                // 取得したすべのバイト数を取得する
                byte[] szMaterByte = new byte[fileHeaderBytes.Length + fileMergedBytes.Length];
                fileHeaderBytes.CopyTo(szMaterByte, 0);
                fileMergedBytes.CopyTo(szMaterByte, fileHeaderBytes.Length);

                files.Add(szMaterByte);
            }
            catch (Exception)
            {
            }
        }

        // 置換付ポスト
        private void addFormField(string szFilePath, string szUploadName, string[,] patterns, RegexOptions[] Replaceflags, Encoding headerEncoding)
        {
            // Works like the single-flag replacing overload, but takes one RegexOptions per row. A
            // row is skipped when its pattern or replacement is null, or when no flag exists at
            // its index.
            string fileHeader = "";
            string textData = "";
            Encoding encoding = null;

            if (patterns == null)
            {
                return;
            }
            if (patterns.Rank < 2)
            {
                return;
            }
            if (!File.Exists(szFilePath))
            {
                return;
            }

            try
            {
                fileHeader = fileHeader + "Content-Disposition: form-data; name=\"file[]\"; filename=\"" + szUploadName + "\"\r\n";
                fileHeader += "Content-Type: application/octet-stream\r\n";
                fileHeader += "Content-Transfer-Encoding: binary\r\n\r\n";
                byte[] fileHeaderBytes = headerEncoding.GetBytes(fileHeader);

                byte[] fileMergedBytes = null;
                // テキストファイルを読み込む
                using (StreamReader f_sr = new StreamReader(szFilePath))
                {
                    //文字コードを取得
                    textData = f_sr.ReadToEnd();
                    encoding = f_sr.CurrentEncoding;
                }

                // 置き換えの途中で文字コードが変わることが考えられない場合
                for (int nCount = 0; nCount < (patterns.Length / patterns.Rank); nCount++)
                {
                    // patterns.Length / patterns.Rank counts rows only for two-column arrays: with
                    // five rows it gives 10 / 2 = 5.
                    if ((null != patterns[nCount, 0]) && (null != patterns[nCount, 1]) && (nCount < Replaceflags.Length))
                    {
                        // 値の置換
                        textData = Regex.Replace(textData, patterns[nCount, 0], patterns[nCount, 1], Replaceflags[nCount]);
                    }
                }

                //  値を配置
                fileMergedBytes = encoding.GetBytes(textData);

                // 取得したすべのバイト数を取得する
                byte[] szMaterByte = new byte[fileHeaderBytes.Length + fileMergedBytes.Length];
                fileHeaderBytes.CopyTo(szMaterByte, 0);
                fileMergedBytes.CopyTo(szMaterByte, fileHeaderBytes.Length);

                files.Add(szMaterByte);
            }
            catch (Exception)
            {
            }
        }

        // 置換付ポスト
        private void addFormField(string szFilePath, string szUploadName, string[,] patterns, RegexOptions Replaceflag, Encoding headerEncoding)
        {
            // Reads a text file, applies each pattern row in order with the same options,
            // re-encodes the result in the detected encoding and adds it as a part. Replacements
            // run one after another, so a later pattern sees the text that earlier ones produced.
            // Null patterns or a missing file add nothing, and a regex or read error is swallowed
            // without adding a part.
            string fileHeader = "";
            string textData = "";
            Encoding encoding = null;

            if (patterns == null)
            {
                return;
            }
            if (patterns.Rank < 2)
            {
                return;
            }
            if (!File.Exists(szFilePath))
            {
                return;
            }

            try
            {
                fileHeader = fileHeader + "Content-Disposition: form-data; name=\"file[]\"; filename=\"" + szUploadName + "\"\r\n";
                fileHeader += "Content-Type: application/octet-stream\r\n";
                fileHeader += "Content-Transfer-Encoding: binary\r\n\r\n";
                byte[] fileHeaderBytes = headerEncoding.GetBytes(fileHeader);

                byte[] fileMergedBytes = null;
                // テキストファイルを読み込む
                using (StreamReader f_sr = new StreamReader(szFilePath))
                {
                    //文字コードを取得
                    textData = f_sr.ReadToEnd();
                    encoding = f_sr.CurrentEncoding;
                }

                // 置き換えの途中で文字コードが変わることが考えられない場合
                for (int nCount = 0; nCount < (patterns.Length / patterns.Rank); nCount++)
                {
                    // The loop bound counts rows correctly only while the array has two columns,
                    // as both callers build it.
                    if ((null != patterns[nCount, 0]) && (null != patterns[nCount, 1]))
                    {
                        // 値の置換
                        textData = Regex.Replace(textData, patterns[nCount, 0], patterns[nCount, 1], Replaceflag);
                    }
                }

                //  値を配置
                fileMergedBytes = encoding.GetBytes(textData);

                // 取得したすべのバイト数を取得する
                byte[] szMaterByte = new byte[fileHeaderBytes.Length + fileMergedBytes.Length];
                fileHeaderBytes.CopyTo(szMaterByte, 0);
                fileMergedBytes.CopyTo(szMaterByte, fileHeaderBytes.Length);

                files.Add(szMaterByte);
            }
            catch (Exception)
            {
            }
        }

        ////////////////////////////////////////
        // フォーム関数
        ////////////////////////////////////////
        // フォーム表示を行う
        private void showErrorView()
        {
            // Runs on the UI thread through the BeginInvoke queued in the constructor.
            errorForm.Visible = true;
        }

        // プログレスバーを表示
        private void showFormProgressBar()
        {
            // プログレスバー表示
            formProgressBar.Visible = true;
        }

        // プログレスバーを更新
        private void showFormProgressBarHalfway()
        {
            // プログレスバー表示
            formProgressBar.ProgressBar.Value = 50;
            // This runs at the halfway mark, after getIp has succeeded.
            formProgressBar.PercentLabel.Text = "50%";
        }

        // プログレスバーを完了
        private void showFormProgressBarSucceeded()
        {
            // プログレスバー表示
            formProgressBar.ProgressBar.Value = 100;
            formProgressBar.PercentLabel.Text = "100%";

            formProgressBar.StatusLabel.Text = "エラー情報の送信に成功しました。";
            // This only relabels the button; its click handler ends the process in either case.
            formProgressBar.CloseButton.Text = "閉じる";
        }

        // 送信失敗を表示
        private void showFormProgressBarFailed()
        {
            // On failure the bar keeps its last value, either 0 or 50.
            formProgressBar.StatusLabel.Text = "エラー情報の送信に失敗しました。";
            formProgressBar.CloseButton.Text = "閉じる";
        }
    }
}
