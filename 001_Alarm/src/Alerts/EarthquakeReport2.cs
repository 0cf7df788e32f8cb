/*
 * Holds the state of one earthquake early-warning event and fills it from several kinds of text
 * line: a fixed-width data line after an EQ prefix, a comma-separated key=value detail line, an NM
 * notice line and a display-event line. Each parse method locks the shared lock object and writes
 * a value together with its matching Has flag, so an absent value stays distinguishable from a
 * zero. On accepted input it also stamps LastReceived, LastUpdated and LastMessage. The detail,
 * notice and load paths end the same way: when the calculation succeeded, they derive the S-wave
 * arrival time from the occurrence time plus the S-wave seconds; when it failed, they withdraw the
 * intensity, wave-time and arrival flags. ToSerialString and LoadFromSerialString round-trip the
 * flagged values as comma-separated pairs. The remaining-time methods count down to the arrival
 * against a clock shifted by ReviseTime, and BuildDisplayText renders everything as a multi-line
 * report.
 */
namespace Alerts {
    using System;
    using System.Collections;
    using System.Text;
    using System.Windows.Forms;
    using Force.DeepCloner;
    /// <summary>
    /// EEW構造体。
    /// 緊急地震速報を格納する構造体。
    /// </summary>
    [System.SerializableAttribute()]
    public class EarthquakeReport2 : ICloneable {
        /// <summary>
        /// パブリックメソッドによる利用以外による変更を防ぐためのオブジェクト。
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// ロック用オブジェクトを返します。
        /// </summary>
        public object SyncRoot {
            // The parse methods lock on this same object, so a caller reading several fields
            // together can lock on SyncRoot to keep a parse from landing halfway through its read;
            // ToSerialString, LoadFromSerialString, BuildDisplayText and Clone take no lock
            // themselves.
            get { return lockObject; }
        }
        #region 電文関係
        /// <summary>
        /// データ受信行を解析したか
        /// </summary>
        public bool DataReceived = false;
        /// <summary>
        /// 予備
        /// </summary>
        public int ReservedCount = 0;
        /// <summary>
        /// 気象庁の訓練フラグを確認したか
        /// </summary>
        public bool HasJmaTraining = false;
        /// <summary>
        /// 電文の訓練フラグ
        /// </summary>
        public int JmaTrainingCode = 0;
        /// <summary>
        /// ステータスを確認したか
        /// </summary>
        public bool HasStatus = false;
        /// <summary>
        /// ステータス(0以外は最終報)
        /// </summary>
        public int StatusCode = 0;
        /// <summary>
        /// 追加フラグAを確認したか
        /// </summary>
        public bool HasExtraFlagA = false;
        /// <summary>
        /// 追加フラグA
        /// </summary>
        public int ExtraFlagA = 0;
        /// <summary>
        /// 追加フラグBを確認したか
        /// </summary>
        public bool HasExtraFlagB = false;
        /// <summary>
        /// 追加フラグB
        /// </summary>
        public int ExtraFlagB = 0;
        /// <summary>
        /// 地震情報行を解析したか
        /// </summary>
        public bool HasDetailReceived = false;
        /// <summary>
        /// 計算結果が正常だったかどうか
        /// </summary>
        public bool CalcSucceeded = false;
        /// <summary>
        /// 電文の発表時刻を確認したか
        /// </summary>
        public bool HasAnnTime = false;
        /// <summary>
        /// 電文の発表時刻
        /// </summary>
        public System.DateTime AnnounceTime = System.DateTime.MinValue;
        /// <summary>
        /// 地震IDを確認したか
        /// </summary>
        public bool HasEqId = false;
        /// <summary>
        /// 地震ID
        /// </summary>
        public ulong EqId = 0;
        /// <summary>
        /// 報数を確認したか
        /// </summary>
        public bool HasReportNo = false;
        /// <summary>
        /// 報数
        /// </summary>
        public int ReportNo = 0;
        /// <summary>
        /// 地震発生時刻を確認したか
        /// </summary>
        public bool HasOccTime = false;
        /// <summary>
        /// 地震発生時刻
        /// </summary>
        public System.DateTime OccurrenceTime = System.DateTime.MinValue;
        /// <summary>
        /// 震央位置の緯度を確認したか
        /// </summary>
        public bool HasLatitude = false;
        /// <summary>
        /// 符号なし
        /// </summary>
        public double Latitude = 0;
        /// <summary>
        /// 符号 N or S
        /// </summary>
        public char LatitudeHemisphere = '\0';
        /// <summary>
        /// 震央位置の経度を確認したか
        /// </summary>
        public bool HasLongitude = false;
        /// <summary>
        /// 符号なし
        /// </summary>
        public double Longitude = 0;
        /// <summary>
        /// 符号 W or E
        /// </summary>
        public char LongitudeHemisphere = '\0';
        /// <summary>
        /// マグニチュードを確認したか
        /// </summary>
        public bool HasMagnitude = false;
        /// <summary>
        /// マグニチュード
        /// </summary>
        public double Magnitude = 0;
        /// <summary>
        /// 深さを確認したか
        /// </summary>
        public bool HasDepth = false;
        /// <summary>
        /// 深さ km
        /// </summary>
        public int Depth = 0;
        /// <summary>
        /// 震央の確からしさのフラグを確認したか
        /// </summary>
        public bool HasEpicenterFlag = false;
        /// <summary>
        /// 震央の確からしさのフラグ
        /// </summary>
        public int EpicenterFlag = 0;
        /// <summary>
        /// 深さの確からしさのフラグを確認したか
        /// </summary>
        public bool HasDepthFlag = false;
        /// <summary>
        /// 深さの確からしさのフラグ
        /// </summary>
        public int DepthFlag = 0;
        /// <summary>
        /// マグニチュードの確からしさのフラグを確認したか
        /// </summary>
        public bool HasMagnitudeFlag = false;
        /// <summary>
        /// マグニチュードの確からしさのフラグ
        /// </summary>
        public int MagnitudeFlag = 0;
        #endregion //電文関係
        #region 計算関係
        /// <summary>
        /// 観測点情報を確認したか
        /// </summary>
        public bool HasHomeLatLon = false;
        /// <summary>
        /// 観測地の緯度
        /// </summary>
        public double HomeLatitude = 0;
        /// <summary>
        /// 観測地の経度
        /// </summary>
        public double HomeLongitude = 0;
        /// <summary>
        /// 震度を確認したか
        /// </summary>
        public bool HasIntensity = false;
        /// <summary>
        /// 震度の数値
        /// </summary>
        public double SeismicIntensity = 0;
        /// <summary>
        /// 震度に対応した震度番号
        /// </summary>
        public int IntensityLevel = 0;
        /// <summary>
        /// 震度番号から置き換えたコード
        /// </summary>
        public int IntensityCode = 0;
        /// <summary>
        /// 震度から置き換えた表示用文字列
        /// </summary>
        public string IntensityText = "";
        /// <summary>
        /// 震度の記号
        /// </summary>
        public char IntensitySymbol = '\0';
        /// <summary>
        /// 震度の末尾につける表示用文字列(強・弱)
        /// </summary>
        public string IntensityLabel = "";
        /// <summary>
        /// P波の到達時間秒数を確認したか
        /// </summary>
        public bool HasPSeconds = false;
        /// <summary>
        /// P波の到達時間秒数
        /// </summary>
        public double PSeconds = 0;
        /// <summary>
        /// S波の到達時間秒数を確認したか
        /// </summary>
        public bool HasSSeconds = false;
        /// <summary>
        /// S波の到達時間秒数
        /// </summary>
        public double SSeconds = 0;
        /// <summary>
        /// NMタグを解析したか
        /// </summary>
        public bool NoticeParsed = false;
        /// <summary>
        /// NMタグの警報フラグを確認したか
        /// </summary>
        public bool HasWarn = false;
        /// <summary>
        /// NMタグの警報フラグ
        /// </summary>
        public bool Warn = false;
        /// <summary>
        /// 到達時刻を確認したか
        /// </summary>
        public bool HasArrivalTime = false;
        /// <summary>
        /// 到達時刻
        /// </summary>
        public System.DateTime ArrivalTime = System.DateTime.MinValue;
        /// <summary>
        /// 発生時刻とS波秒数から求めた到達時刻を使うか
        /// </summary>
        public bool UseSArrival = false;
        /// <summary>
        /// 発生時刻とS波秒数から求めた到達時刻
        /// </summary>
        public System.DateTime SArrivalTime = System.DateTime.MinValue;
        /// <summary>
        /// NMタグのSTimeを確認したか
        /// </summary>
        public bool HasSTime = false;
        /// <summary>
        /// NMタグのSTime
        /// </summary>
        public double STime = 0;
        #endregion //計算関係
        #region 表示関係
        /// <summary>
        /// 地震表示タグを解析したか
        /// </summary>
        public bool DisplayEventParsed = false;
        /// <summary>
        /// ポップアップ表示されたか
        /// </summary>
        public bool PopupShown = false;
        #endregion //表示関係
        #region キャンセル関係
        /// <summary>
        /// キャンセルフラグを確認したか
        /// </summary>
        public bool HasCancel = false;
        /// <summary>
        /// キャンセルフラグ
        /// </summary>
        public bool Cancel = false;
        #endregion //キャンセル関係
        #region 補正関係
        /// <summary>
        /// 補正秒数を使うか
        /// </summary>
        public bool HasReviseTime = true;
        /// <summary>
        /// 現在時刻の補正に使う秒数
        /// </summary>
        public double ReviseTime = 0;
        #endregion //補正関係
        #region 訓練関係
        /// <summary>
        /// 訓練フラグを確認したか
        /// </summary>
        public bool HasTraining = false;
        /// <summary>
        /// 訓練フラグ
        /// </summary>
        public int Training = 0;
        #endregion //訓練関係
        /// <summary>
        /// 予備
        /// </summary>
        public bool ReservedFlagA = false;
        /// <summary>
        /// 電文を格納した日時
        /// </summary>
        public DateTime LastUpdated = System.DateTime.MinValue;
        /// <summary>
        /// 電文を取得した時刻
        /// </summary>
        public DateTime LastReceived = System.DateTime.MinValue;
        /// <summary>
        /// 取得した電文
        /// </summary>
        public string LastMessage = "";
        #region ポップアップ表示のみの場合のデータ関係
        /// <summary>
        /// ポップアップ表示のみの場合のデータかどうかを確認したか
        /// </summary>
        public bool HasDataLineOnly = false;
        /// <summary>
        /// ポップアップ表示のみの場合のデータかどうか
        /// </summary>
        public bool DataLineOnly = false;
        #endregion //ポップアップ表示のみの場合のデータ関係
        #region 警報地域情報
        /// <summary>
        /// 警報地域情報を確認したか
        /// </summary>
        public bool HasWarnArea = false;
        /// <summary>
        /// 警報地域情報
        /// </summary>
        public ArrayList WarnAreas = new ArrayList();
        /// <summary>
        /// 予備
        /// </summary>
        public bool ReservedFlagB = false;
        /// <summary>
        /// 警報地域
        /// </summary>
        public struct WarnAreaCode : System.IComparable {
            /// <summary>
            /// 地域コード
            /// </summary>
            public int AreaCode;
            /// <summary>
            /// Orders area codes ascending; ArrayList.Sort relies on this after parsing and after
            /// loading, which keeps WarnAreas smallest code first.
            /// </summary>
            public int CompareTo(object obj) { // 昇順ソート 警報地域を小さい順から格納
                // Example: 301 compared with 150 gives 151, a positive result, so 150 sorts first;
                // obj must be a boxed WarnAreaCode or the unboxing cast throws.
                return AreaCode - ((WarnAreaCode)obj).AreaCode;
            }
        }
        #endregion //警報地域情報
        #region 計算
        /// <summary>
        /// 震度の数値から震度番号をセットします。
        /// </summary>
        public void UpdateIntensityLevel() {
            // Maps the numeric intensity to a level from 0 to 9 that indexes the AppEnvironment
            // intensity tables. Below 4.5 the bands are one unit wide and centred on whole
            // numbers, so 2.4 gives 2 and 2.5 gives 3. From 4.5 upward they are half a unit wide,
            // so 4.5, 5.0, 5.5, 6.0 and 6.5 each start a new level. Negative values fall into
            // level 0.
            if (SeismicIntensity < 0.5) {
                IntensityLevel = 0;
            } else if (SeismicIntensity >= 0.5 && SeismicIntensity < 1.5) {
                IntensityLevel = 1;
            } else if (SeismicIntensity >= 1.5 && SeismicIntensity < 2.5) {
                IntensityLevel = 2;
            } else if (SeismicIntensity >= 2.5 && SeismicIntensity < 3.5) {
                IntensityLevel = 3;
            } else if (SeismicIntensity >= 3.5 && SeismicIntensity < 4.5) {
                IntensityLevel = 4;
            } else if (SeismicIntensity >= 4.5 && SeismicIntensity < 5.0) {
                // 4.5 up to but not including 5.0 is level 5; for example, 4.7 gives 5.
                IntensityLevel = 5;
            } else if (SeismicIntensity >= 5.0 && SeismicIntensity < 5.5) {
                // Example: 5.2 lands here and gives level 6.
                IntensityLevel = 6;
            } else if (SeismicIntensity >= 5.5 && SeismicIntensity < 6.0) {
                IntensityLevel = 7;
            } else if (SeismicIntensity >= 6.0 && SeismicIntensity < 6.5) {
                IntensityLevel = 8;
            } else { // (SeismicIntensity >= 6.5)
                // Everything not caught above reaches this branch, including 6.5 and higher and
                // also NaN, because every comparison with NaN is false; the level therefore never
                // exceeds 9.
                IntensityLevel = 9;
            }
        }
        /// <summary>
        /// データ受信行の内容から構造体を埋める。
        /// </summary>
        /// <param name="str">EQから始まる電文</param>
        /// <param name="receivedTime">電文を取得した時刻</param>
        public void ParseDataReceived(String str, DateTime receivedTime) {
            // Everything below runs under the shared lock, so another thread holding SyncRoot
            // never sees this record half applied.
            lock (lockObject) {
                // Input that lacks the EQ prefix or the data-received marker returns before any
                // field or timestamp changes, so DataReceived keeps its earlier value.
                if (!str.StartsWith("EQ")) return;
                int i = str.IndexOf("データ受信: ");
                if (i < 0) return;
                String dtStr = "";
                String hm = "";
                String regionCodeStr = "";
                // From here on, bltStr is a fixed-width record read by character offset. Offsets
                // 4-5 hold the cancel and training digits, 6-17 and 18-29 two 12-digit times, and
                // 30-45 an ND marker and a 14-digit ID. Then come 46 status, 47-48 report number,
                // 49-57 epicentre, 58-60 depth, 61-62 magnitude, 63-67 five single-digit flags,
                // and 68 onward area codes. A record too short for an offset throws at that
                // Substring; the outer catch keeps every field already set and skips the rest.
                String bltStr = str.Substring(i + "データ受信: ".Length);
                try {
                    // A 1 in the first of the two digits sets Cancel, and a 1 in the second sets
                    // JmaTrainingCode to 1. The value 00 skips both checks, and neither flag is
                    // ever cleared here, so a report once marked keeps the mark.
                    if ((dtStr = bltStr.Substring(4, 2)) != "00") {
                        if (dtStr.Substring(0, 1) == "1") {
                            Cancel = true;
                            HasCancel = true;
                        }
                        if (dtStr.Substring(1, 1) == "1") {
                            JmaTrainingCode = 1;
                            HasJmaTraining = true;
                        }
                    }
                    // The record stores two-digit years, so the first two digits of the current
                    // year are put in front of the 12 characters at offsets 6-17 to form the
                    // 14-character yyyyMMddHHmmss text.
                    dtStr = System.DateTime.Now.ToString("yyyy", AppEnvironment.InvariantCulture).Substring(0, 2);
                    dtStr += bltStr.Substring(6, 12);
                    // TryParseExact writes straight into AnnounceTime. On a failed parse the field
                    // becomes DateTime.MinValue while HasAnnTime is left untouched, and no
                    // exception reaches the outer catch.
                    if (System.DateTime.TryParseExact(dtStr, "yyyyMMddHHmmss", AppEnvironment.InvariantCulture, System.Globalization.DateTimeStyles.None, out AnnounceTime)) {
                        HasAnnTime = true;
                    }
                    // The same century prefixing is applied to the occurrence time at offsets
                    // 18-29.
                    dtStr = System.DateTime.Now.ToString("yyyy", AppEnvironment.InvariantCulture).Substring(0, 2);
                    dtStr += bltStr.Substring(18, 12);
                    if (System.DateTime.TryParseExact(dtStr, "yyyyMMddHHmmss", AppEnvironment.InvariantCulture, System.Globalization.DateTimeStyles.None, out OccurrenceTime)) {
                        HasOccTime = true;
                    }
                    // The ID is read only when offsets 30-31 hold ND. The 14 characters after it
                    // must all be digits; otherwise ToUInt64 throws, and the outer catch ends
                    // parsing here with the later fields untouched.
                    if ((dtStr = bltStr.Substring(30, 2)) == "ND") {
                        dtStr = bltStr.Substring(32, 14);
                        EqId = System.Convert.ToUInt64(dtStr);
                        HasEqId = true;
                    }
                    // Only a 9 at offset 46 sets StatusCode to 1; any other character leaves both
                    // StatusCode and HasStatus as they were.
                    if ((dtStr = bltStr.Substring(46, 1)) == "9") {
                        StatusCode = 1;
                        HasStatus = true;
                    }
                    // The two-character report number is skipped when it reads 00 or //.
                    dtStr = bltStr.Substring(47, 2);
                    if (dtStr != "00" && dtStr != "//") {
                        // A leading digit means a plain number; for example, 12 gives 12.
                        if (dtStr[0] >= '0' && dtStr[0] <= '9') {
                            ReportNo = System.Convert.ToInt32(dtStr);
                        }
                        else {
                            // A leading letter extends the range past 99. The letter's distance
                            // from A gives the tens above 100 and the second character gives the
                            // units, so A3 gives 100 + 0 * 10 + 3 = 103 and B7 gives 100 + 10 + 7
                            // = 117.
                            int fugou = dtStr[0] - 'A';
                            ReportNo = 100 + (fugou * 10) + System.Convert.ToInt32(dtStr.Substring(1, 1));
                        }
                        HasReportNo = true;
                    }
                    dtStr = bltStr.Substring(49, 1);
                    // Latitude is stored unsigned, with the hemisphere letter kept apart. The
                    // three digits are tenths of a degree, so N356 gives 35.6 with
                    // LatitudeHemisphere N. Any letter other than N or S leaves the latitude
                    // unparsed.
                    if (dtStr == "N" || dtStr == "S") {
                        hm = bltStr.Substring(50, 3);
                        Latitude = System.Convert.ToDouble(hm) / 10;
                        LatitudeHemisphere = System.Convert.ToChar(dtStr);
                        HasLatitude = true;
                    }
                    dtStr = bltStr.Substring(53, 1);
                    // Longitude uses four digits of tenths after an E or W, so E1397 gives 139.7
                    // with LongitudeHemisphere E.
                    if (dtStr == "E" || dtStr == "W") {
                        hm = bltStr.Substring(54, 4);
                        Longitude = System.Convert.ToDouble(hm) / 10;
                        LongitudeHemisphere = System.Convert.ToChar(dtStr);
                        HasLongitude = true;
                    }
                    // Depth is three digits in kilometres; /// marks it as absent and leaves
                    // HasDepth alone.
                    if ((dtStr = bltStr.Substring(58, 3)) != "///") {
                        Depth = System.Convert.ToInt32(dtStr);
                        HasDepth = true;
                    }
                    // Magnitude is two digits in tenths, so 45 gives 4.5; // marks it as absent.
                    if ((dtStr = bltStr.Substring(61, 2)) != "//") {
                        Magnitude = System.Convert.ToDouble(dtStr) / 10;
                        HasMagnitude = true;
                    }
                    // Offsets 63 through 67 each hold one digit for a separate flag, with /
                    // meaning absent. Any other non-digit throws and ends parsing through the
                    // outer catch.
                    if ((dtStr = bltStr.Substring(63, 1)) != "/") {
                        EpicenterFlag = System.Convert.ToInt32(dtStr);
                        HasEpicenterFlag = true;
                    }
                    if ((dtStr = bltStr.Substring(64, 1)) != "/") {
                        DepthFlag = System.Convert.ToInt32(dtStr);
                        HasDepthFlag = true;
                    }
                    if ((dtStr = bltStr.Substring(65, 1)) != "/") {
                        MagnitudeFlag = System.Convert.ToInt32(dtStr);
                        HasMagnitudeFlag = true;
                    }
                    if ((dtStr = bltStr.Substring(66, 1)) != "/") {
                        ExtraFlagA = System.Convert.ToInt32(dtStr);
                        HasExtraFlagA = true;
                    }
                    if ((dtStr = bltStr.Substring(67, 1)) != "/") {
                        ExtraFlagB = System.Convert.ToInt32(dtStr);
                        HasExtraFlagB = true;
                    }
                    // Area parsing has its own try, so a failure here, after all fixed fields have
                    // been read, is absorbed without reaching the outer handler.
                    try {
                        bool areaAdded = false;
                        // Everything from offset 68 to the end of the record is a run of
                        // three-digit area codes.
                        regionCodeStr = bltStr.Substring(68, bltStr.Length - 68);
                        // The run is used only when its length is a non-zero multiple of three, so
                        // a single stray character (for example, a length of 10) discards every
                        // code in it. Example: 301302150 yields three codes, 301, 302 and 150.
                        if (regionCodeStr.Length > 0 && regionCodeStr.Length % 3 == 0) {
                            int countOfArea = regionCodeStr.Length / 3;
                            for (int i3 = 0; i3 < countOfArea; i3++) {
                                StringBuilder regionCodeSb = new StringBuilder();
                                for (int j = 0; j < 3; j++) {
                                    // Copies the three characters of the i3-th code, which sit at
                                    // offsets 3*i3 to 3*i3+2 of regionCodeStr.
                                    regionCodeSb.Append(regionCodeStr[(3 * i3) + j]);
                                }
                                WarnAreaCode warnArea = new WarnAreaCode();
                                // A group that is not a number is dropped on its own while the
                                // others are kept. Codes are appended to whatever WarnAreas
                                // already holds; the list is not emptied first.
                                try {
                                    warnArea.AreaCode = System.Convert.ToInt32(regionCodeSb.ToString());
                                    WarnAreas.Add(warnArea);
                                    areaAdded = true;
                                }
                                catch (System.Exception) { }
                                regionCodeSb.Clear();
                            }
                            // HasWarnArea is raised only when at least one group parsed, and the
                            // sort turns the example above into 150, 301, 302.
                            if (areaAdded) {
                                HasWarnArea = true;
                                if (WarnAreas.Count > 0) WarnAreas.Sort(); // sortで小さい順
                            }
                        }
                    }
                    catch (System.Exception) { ; } //無視
                }
                catch (System.Exception) { ; } //無視
                // These lines run after both catches, so even a record that failed partway is
                // marked as received and becomes LastMessage. LastReceived is the caller's time,
                // while LastUpdated is the local clock at parse time.
                this.DataReceived = true;
                this.LastReceived = receivedTime;
                this.LastUpdated = DateTime.Now;
                this.LastMessage = str;
            }
        }
        /// <summary>
        /// 地震情報行の内容から構造体を埋める。
        /// </summary>
        /// <param name="str">地震情報</param>
        /// <param name="receivedTime">電文を取得した時刻</param>
        public void ParseEarthquakeInfo(String str, DateTime receivedTime) {
            // Takes the same lock as ParseDataReceived for the whole update.
            lock (lockObject) {
                // Requires both the EQ prefix and the detail marker; otherwise the method returns
                // with nothing changed.
                if (!str.StartsWith("EQ")) return;
                int i = str.IndexOf("地震情報: ");
                if (i < 0) return;
                String infoStr = str.Substring(i + "地震情報: ".Length);
                // The detail text is a list of comma-separated key=value items. Each item is
                // handled inside its own try, so a malformed or unconvertible item is skipped
                // while the rest still apply. A repeated key ends with its last convertible value.
                String[] items = infoStr.Split(new char[] { ',' });
                foreach (String item in items) {
                    try {
                        // Only the first two pieces of the split are used, so a value that itself
                        // contains = is cut at that character.
                        String[] itemValue = item.Split(new char[] { '=' });
                        // For an item without =, itemValue[1] is out of range. This inner catch
                        // absorbs that, and the key is still trimmed; the matching case then fails
                        // on itemValue[1], and the outer catch skips the item.
                        try {
                            itemValue[0] = itemValue[0].Trim(AppEnvironment.WhitespaceChars);
                            itemValue[1] = itemValue[1].Trim(AppEnvironment.WhitespaceChars);
                        }
                        catch (System.Exception) { ; }
                        switch (itemValue[0]) {
                            case "計算結果":
                                // Any value other than the exact text 正常 clears CalcSucceeded,
                                // which decides below whether the timing and intensity values stay
                                // valid.
                                if (itemValue[1] == "正常")
                                    CalcSucceeded = true;
                                else
                                    CalcSucceeded = false;
                                break;
                            case "電文発表時刻":
                                // The hour pattern H accepts one or two digits. A value that does
                                // not match throws, the item is skipped, and the earlier
                                // AnnounceTime remains.
                                AnnounceTime = System.DateTime.ParseExact(itemValue[1], "yyyy/MM/dd H:mm:ss", AppEnvironment.InvariantCulture);
                                HasAnnTime = true;
                                break;
                            case "地震ID":
                                // The ID item carries the report number in parentheses: 12345(3)
                                // sets EqId to 12345 and ReportNo to 3. With no match the groups
                                // are empty, ToUInt64 throws, and neither value changes.
                                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("(?<id>[0-9]+)\\((?<no>[0-9]+)\\)");
                                System.Text.RegularExpressions.Match m = r.Match(itemValue[1]);
                                EqId = System.Convert.ToUInt64(m.Groups["id"].Value);
                                HasEqId = true;
                                ReportNo = System.Convert.ToInt32(m.Groups["no"].Value);
                                HasReportNo = true;
                                break;
                            case "地震発生時刻":
                                OccurrenceTime = System.DateTime.ParseExact(itemValue[1], "yyyy/MM/dd H:mm:ss", AppEnvironment.InvariantCulture);
                                HasOccTime = true;
                                break;
                            case "マグニチュード":
                                // Unlike in the fixed-width line, the magnitude here is already a
                                // decimal and is not divided by ten.
                                Magnitude = System.Convert.ToDouble(itemValue[1]);
                                HasMagnitude = true;
                                break;
                            case "震源の深さ": // 震源の深さ km
                                // Depth must be a whole number of kilometres; text such as 10.5
                                // throws, and the item is skipped.
                                Depth = System.Convert.ToInt32(itemValue[1]);
                                HasDepth = true;
                                break;
                            case "震央の確からしさフラグ":
                                EpicenterFlag = System.Convert.ToInt32(itemValue[1]);
                                HasEpicenterFlag = true;
                                break;
                            case "震源の深さの確からしさフラグ":
                                DepthFlag = System.Convert.ToInt32(itemValue[1]);
                                HasDepthFlag = true;
                                break;
                            case "マグニチュードの確からしさフラグ":
                                MagnitudeFlag = System.Convert.ToInt32(itemValue[1]);
                                HasMagnitudeFlag = true;
                                break;
                            case "観測地緯度/経度":
                                // The home position is written as latitude/longitude, for example
                                // 35.6/139.7. A missing second part throws before HasHomeLatLon is
                                // set, although HomeLatitude may already have been overwritten.
                                String[] hoge = itemValue[1].Split(new char[] { '/' });
                                HomeLatitude = System.Convert.ToDouble(hoge[0]);
                                HomeLongitude = System.Convert.ToDouble(hoge[1]);
                                HasHomeLatLon = true;
                                break;
                            case "震度":
                                // UpdateIntensityLevel turns the number into a level. That level
                                // indexes IntensityClasses, IntensitySigns and IntensityLabels,
                                // while the class code it yields indexes IntensityClassTexts. For
                                // example, 5.2 gives level 6, and the strings are whatever those
                                // tables hold for it.
                                SeismicIntensity = System.Convert.ToDouble(itemValue[1]);
                                UpdateIntensityLevel();
                                IntensityCode = AppEnvironment.IntensityClasses[IntensityLevel];
                                IntensityText = AppEnvironment.IntensityClassTexts[IntensityCode];
                                IntensitySymbol = AppEnvironment.IntensitySigns[IntensityLevel];
                                IntensityLabel = AppEnvironment.IntensityLabels[IntensityLevel];
                                HasIntensity = true;
                                break;
                            case "P波到達秒数":
                                // P- and S-wave seconds are stored as given; only the S-wave value
                                // feeds the arrival time derived below.
                                PSeconds = System.Convert.ToDouble(itemValue[1]);
                                HasPSeconds = true;
                                break;
                            case "S波到達秒数":
                                SSeconds = System.Convert.ToDouble(itemValue[1]);
                                HasSSeconds = true;
                                break;
                            default:
                                break;
                        }
                    }
                    catch (System.Exception) { ; } // 無視
                }
                // Once all items are applied, a successful calculation with both an occurrence
                // time and S-wave seconds fixes the arrival as the occurrence time plus those
                // seconds (12:00:00 plus 18.5 gives 12:00:18.5) and marks it as the target of the
                // countdown. CalcSucceeded is a field, so a success from an earlier call also
                // counts here.
                if (CalcSucceeded) {
                    if (HasOccTime && HasSSeconds) {
                        SArrivalTime = OccurrenceTime.AddSeconds(SSeconds);
                        UseSArrival = true;
                        ArrivalTime = SArrivalTime;
                        HasArrivalTime = true;
                    }
                }
                else {
                    // A failed calculation withdraws intensity, both wave times and the arrival by
                    // clearing their flags. The values themselves remain, but display and
                    // serialization test only the flags.
                    HasIntensity = false;
                    HasPSeconds = false;
                    HasSSeconds = false;
                    HasArrivalTime = false;
                    UseSArrival = false;
                }
                // The timestamps and the detail flag are updated even when every item was skipped.
                this.HasDetailReceived = true;
                this.LastReceived = receivedTime;
                this.LastUpdated = DateTime.Now;
                this.LastMessage = str;
            }
        }
        /// <summary>
        /// NMタグの " : " より後ろの項目の内容で、値を更新する。
        /// </summary>
        /// <param name="str">NMから始まる電文</param>
        /// <param name="receivedTime">電文を取得した時刻</param>
        public void ParseNoticeMessage(String str, DateTime receivedTime) {
            // Notice lines start with NM. Their items follow the first ' : ' and use the same
            // comma and = layout as the detail line, each item inside its own try.
            lock (lockObject) {
                if (!str.StartsWith("NM")) return;
                int i = str.IndexOf(" : ");
                if (i < 0) return;
                String infoStr = str.Substring(i + " : ".Length);
                String[] items = infoStr.Split(new char[] { ',' });
                foreach (String item in items) {
                    try {
                        String[] its = item.Split(new char[] { '=' });
                        try {
                            its[0] = its[0].Trim(AppEnvironment.WhitespaceChars);
                            its[1] = its[1].Trim(AppEnvironment.WhitespaceChars);
                        }
                        catch (System.Exception) { ; }
                        switch (its[0].TrimStart(AppEnvironment.WhitespaceChars).TrimEnd(AppEnvironment.WhitespaceChars)) {
                            // Intensity in a notice is recognised but ignored; intensity comes
                            // only from the detail line or from a loaded string.
                            case "震度":
                                break;
                            case "警報":
                                // Only the text before the first colon is read, and it must be
                                // true or false in any letter case; for example, True:x sets Warn.
                                // Anything else throws, and the item is skipped.
                                String[] warnArr = its[1].Split(new char[] { ':' });
                                Warn = System.Convert.ToBoolean(warnArr[0].Trim(AppEnvironment.WhitespaceChars).ToLower());
                                HasWarn = true;
                                break;
                            case "猶予":
                                // The grace item is split on a full-width colon, and the part
                                // after it is a date-time. Without such a colon, arrArr[1] is out
                                // of range and the item is skipped.
                                String[] arrArr = its[1].Split(new char[] { '：' });
                                // An arrival already derived from S-wave seconds takes precedence,
                                // so the notice time is used only while UseSArrival is false.
                                if (!UseSArrival) {
                                    ArrivalTime = System.DateTime.ParseExact(arrArr[1].TrimStart(AppEnvironment.WhitespaceChars).TrimEnd(AppEnvironment.WhitespaceChars), "yyyy/MM/dd H:mm:ss", AppEnvironment.InvariantCulture);
                                    // ParseExact throws on text it cannot read, so the flag is
                                    // withheld only when the parsed value equals
                                    // DateTime.MinValue.
                                    if (ArrivalTime != System.DateTime.MinValue) HasArrivalTime = true;
                                }
                                break;
                            case "Stime":
                                // Parsed as a whole number, so text such as 1.5 throws and STime
                                // keeps its old value.
                                STime = System.Convert.ToInt32(its[1]);
                                HasSTime = true;
                                break;
                            default:
                                break;
                        }
                    }
                    catch (System.Exception) { ; } //無視
                }
                // The same success check as in ParseEarthquakeInfo runs again. A notice processed
                // after the detail line therefore re-derives the arrival from the stored
                // occurrence time and S-wave seconds, and that replaces any time the grace item
                // just set.
                if (CalcSucceeded) {
                    if (HasOccTime && HasSSeconds) {
                        SArrivalTime = OccurrenceTime.AddSeconds(SSeconds);
                        UseSArrival = true;
                        ArrivalTime = SArrivalTime;
                        HasArrivalTime = true;
                    }
                }
                else {
                    HasIntensity = false;
                    HasPSeconds = false;
                    HasSSeconds = false;
                    HasArrivalTime = false;
                    UseSArrival = false;
                }
                // NoticeParsed records that a notice was handled, however many of its items
                // actually applied.
                this.NoticeParsed = true;
                this.LastReceived = receivedTime;
                this.LastUpdated = DateTime.Now;
                this.LastMessage = str;
            }
        }
        /// <summary>
        /// 地震表示タグの内容で、キャンセルやポップアップ表示の状態を更新する。
        /// </summary>
        /// <param name="str">NMタグもしくは[DP]を含む電文</param>
        /// <param name="receivedTime">電文を取得した時刻</param>
        public void ParseDisplayEvent(String str, DateTime receivedTime) {
            // Display events arrive either as an NM line, whose text after ' : ' is used, or as a
            // line containing [DP], whose text after '[DP],' is used. A line matching neither
            // leaves dpStr empty, so nothing changes except the parse flag and the timestamps at
            // the end.
            lock (lockObject) {
                int i = 0;
                String dpStr = "";
                // NM lines are checked first, so an NM line that also contains [DP] is still cut
                // at ' : '.
                if (str.StartsWith("NM")) {
                    i = str.IndexOf(" : ");
                    if (i < 0) return;
                    dpStr = str.Substring(i + " : ".Length, str.Length - (i + " : ".Length));
                }
                else if (str.Contains("[DP]")) {
                    // A line that contains [DP] without a comma right after it returns early with
                    // nothing changed.
                    i = str.IndexOf("[DP],");
                    if (i < 0) return;
                    dpStr = str.Substring(i + "[DP],".Length, str.Length - (i + "[DP],".Length));
                }
                if (dpStr.Contains("地震表示: "))
                {
                    if (dpStr.Contains("キャンセル報を受信した"))
                    {
                        // The cancel text must carry the ID in the form 地震ID=12345(4); the number
                        // in parentheses then becomes the held report number.
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("地震ID=(?<id>[0-9]+)\\((?<no>[0-9]+)\\)");
                        System.Text.RegularExpressions.Match m = r.Match(dpStr);
                        // A cancel is applied only when it names the quake ID already held; one
                        // whose ID text does not match the pattern is not applied.
                        if (HasEqId && m.Success && System.Convert.ToUInt64(m.Groups["id"].Value) == EqId)
                        {
                            // The report number from the cancel message replaces the held one,
                            // even when it is lower.
                            ReportNo = System.Convert.ToInt32(m.Groups["no"].Value);
                            HasReportNo = true;
                            Cancel = true;
                            HasCancel = true;
                        }
                    }
                    else if (dpStr.Contains("ポップアップ表示しました"))
                    {
                        // The cancel text is tested first, so a line containing both phrases
                        // counts only as a cancel.
                        PopupShown = true;
                    }
                }
                else
                {
                    // Without the display marker, the same cancel and popup checks apply, so the
                    // marker does not change the outcome.
                    if (dpStr.Contains("キャンセル報を受信した"))
                    {
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("地震ID=(?<id>[0-9]+)\\((?<no>[0-9]+)\\)");
                        System.Text.RegularExpressions.Match m = r.Match(dpStr);
                        if (HasEqId && m.Success && System.Convert.ToUInt64(m.Groups["id"].Value) == EqId)
                        {
                            ReportNo = System.Convert.ToInt32(m.Groups["no"].Value);
                            HasReportNo = true;
                            Cancel = true;
                            HasCancel = true;
                        }
                    }
                    else if (dpStr.Contains("ポップアップ表示しました"))
                    {
                        PopupShown = true;
                    }
                }
                // Set even when no phrase matched.
                this.DisplayEventParsed = true;
                this.LastReceived = receivedTime;
                this.LastUpdated = DateTime.Now;
                this.LastMessage = str;
            }
        }
        #endregion
        #region 外部入出力
        /// <summary>
        /// このクラスの値を保存用の文字列に整形します。
        /// </summary>
        /// <returns>保存用の文字列</returns>
        public string ToSerialString() {
            // Builds one comma-separated line of key=value pairs in a fixed order, starting with
            // CalcResult, which is always written. Every other value is written only when its Has
            // flag is set, so absent values stay absent when LoadFromSerialString reads the line
            // back.
            StringBuilder sb = new StringBuilder();
            sb.Append(FormatItem("CalcResult", CalcSucceeded.ToString()));
            // Times use a two-digit 24-hour HH, which is the pattern LoadFromSerialString parses
            // back.
            if (HasAnnTime) sb.Append("," + FormatItem("AnnTime", AnnounceTime.ToString("yyyy/MM/dd HH:mm:ss", AppEnvironment.InvariantCulture)));
            if (HasEqId) sb.Append("," + FormatItem("EqID", EqId.ToString()));
            if (HasReportNo) sb.Append("," + FormatItem("ReportNo", ReportNo.ToString()));
            if (HasOccTime) sb.Append("," + FormatItem("OccTime", OccurrenceTime.ToString("yyyy/MM/dd HH:mm:ss", AppEnvironment.InvariantCulture)));
            // Written only when both coordinates are known. Each is prefixed by its hemisphere
            // letter if one was recorded, as in N35.6/E139.7, and LoadFromSerialString strips that
            // letter off again.
            if (HasLatitude && HasLongitude) sb.Append("," + FormatItem("EpicenterLatLon", (LatitudeHemisphere != '\0' ? LatitudeHemisphere.ToString() : "") + Latitude.ToString() + "/" + (LongitudeHemisphere != '\0' ? LongitudeHemisphere.ToString() : "") + Longitude.ToString()));
            if (HasMagnitude) sb.Append("," + FormatItem("Magnitude", Magnitude.ToString()));
            if (HasDepth) sb.Append("," + FormatItem("Depth", Depth.ToString()));
            if (HasEpicenterFlag) sb.Append("," + FormatItem("EpicenterFlg", EpicenterFlag.ToString()));
            if (HasDepthFlag) sb.Append("," + FormatItem("DepthFlg", DepthFlag.ToString()));
            if (HasMagnitudeFlag) sb.Append("," + FormatItem("MagnitudeFlg", MagnitudeFlag.ToString()));
            if (HasHomeLatLon) sb.Append("," + FormatItem("HomeLatLon", HomeLatitude.ToString() + "/" + HomeLongitude.ToString()));
            // Only the numeric intensity is stored; the level, code, text, sign and label are
            // rebuilt from it on load.
            if (HasIntensity) sb.Append("," + FormatItem("SeismicIntensity", SeismicIntensity.ToString()));
            if (HasPSeconds) sb.Append("," + FormatItem("PSeconds", PSeconds.ToString()));
            if (HasSSeconds) sb.Append("," + FormatItem("SSeconds", SSeconds.ToString()));
            if (HasWarn) sb.Append("," + FormatItem("Warn", Warn.ToString()));
            if (HasArrivalTime) sb.Append("," + FormatItem("ArrTime", ArrivalTime.ToString("yyyy/MM/dd HH:mm:ss", AppEnvironment.InvariantCulture)));
            if (HasSTime) sb.Append("," + FormatItem("STime", STime.ToString()));
            // HasReviseTime starts true, so ReviseTime is written unless something has cleared the
            // flag.
            if (HasReviseTime) sb.Append("," + FormatItem("ReviseTime", ReviseTime.ToString()));
            if (HasTraining) sb.Append("," + FormatItem("Training", Training.ToString()));
            if (HasJmaTraining) sb.Append("," + FormatItem("JMATraining", JmaTrainingCode.ToString()));
            if (HasCancel) sb.Append("," + FormatItem("Cancel", Cancel.ToString()));
            if (HasStatus) sb.Append("," + FormatItem("Status", StatusCode.ToString()));
            // Area codes are joined with &, as in 150&301&302, in the list's current sorted order.
            if (HasWarnArea) {
                StringBuilder warnArea = new StringBuilder();
                for (int i = 0; i < this.WarnAreas.Count; i++) {
                    try {
                        if (i != 0) warnArea.Append("&");
                        WarnAreaCode w = (WarnAreaCode)this.WarnAreas[i];
                        warnArea.Append(w.AreaCode.ToString());
                    }
                    catch (System.Exception) { ; } //無視
                }
                sb.Append("," + FormatItem("WarnArea", warnArea.ToString().Trim(new char[] { '.' })));
            }
            // ExtraFlagA, ExtraFlagB, PopupShown, the parse flags and the timestamps are not
            // written, so an instance that loads this line keeps whatever values it already had
            // for them.
            if (HasDataLineOnly) sb.Append("," + FormatItem("DataLineOnly", DataLineOnly.ToString()));
            return sb.ToString();
        }
        /// <summary>
        /// キーと値を "キー=値" の形に整形します。
        /// </summary>
        private string FormatItem(string key, string value) {
            // Nothing is escaped. LoadFromSerialString splits on ',' and then on '=', so the round
            // trip relies on keys and values that contain neither character.
            return key + "=" + value;
        }
        /// <summary>
        /// 保存済みの文字列から、このクラスの値を上書きする。
        /// <paramref name="str">整形済みの文字列</paramref>
        /// </summary>
        public void LoadFromSerialString(String str) {
            // Overwrites fields from a ToSerialString line by splitting on ',' and then splitting
            // each pair on '='. Fields whose keys are absent keep their current values, and
            // unknown keys are ignored. Nothing here catches a conversion error, so a malformed
            // value throws to the caller after the earlier pairs have already been applied.
            String[] attributes = str.Split(new char[] { ',' });
            if (attributes == null) return;
            if (attributes.Length < 1) return;
            foreach (String attribute in attributes) {
                String[] attr = attribute.Split(new char[] { '=' });
                if (attr == null) return;
                if (attr.Length < 1) return;
                String[] latlon;
                switch (attr[0]) {
                    case "CalcResult":
                        // CalcSucceeded has no Has flag. ToSerialString writes it first, and here
                        // it decides the recomputation done after the loop.
                        CalcSucceeded = System.Convert.ToBoolean(attr[1]);
                        break;
                    case "AnnTime":
                        AnnounceTime = System.DateTime.ParseExact(attr[1], "yyyy/MM/dd HH:mm:ss", AppEnvironment.InvariantCulture);
                        HasAnnTime = true;
                        break;
                    case "EqID":
                        EqId = System.Convert.ToUInt64(attr[1]);
                        HasEqId = true;
                        break;
                    case "ReportNo":
                        ReportNo = System.Convert.ToInt32(attr[1]);
                        HasReportNo = true;
                        break;
                    case "OccTime":
                        OccurrenceTime = System.DateTime.ParseExact(attr[1], "yyyy/MM/dd HH:mm:ss", AppEnvironment.InvariantCulture);
                        HasOccTime = true;
                        break;
                    case "EpicenterLatLon":
                        // Each coordinate may carry a leading hemisphere letter: N35.6 sets
                        // LatitudeHemisphere to N and Latitude to 35.6, while a bare 35.6 sets
                        // only the number and keeps the previous letter. An empty part makes
                        // Substring throw.
                        latlon = attr[1].Split(new char[] { '/' });
                        String fukakuninFlagStr = latlon[0].Substring(0, 1);
                        if (fukakuninFlagStr == "N" || fukakuninFlagStr == "S") {
                            LatitudeHemisphere = fukakuninFlagStr[0];
                            Latitude = System.Convert.ToDouble(latlon[0].Substring(1));
                        }
                        else {
                            Latitude = System.Convert.ToDouble(latlon[0]);
                        }
                        HasLatitude = true;
                        fukakuninFlagStr = latlon[1].Substring(0, 1);
                        if (fukakuninFlagStr == "E" || fukakuninFlagStr == "W") {
                            LongitudeHemisphere = fukakuninFlagStr[0];
                            Longitude = System.Convert.ToDouble(latlon[1].Substring(1));
                        }
                        else {
                            Longitude = System.Convert.ToDouble(latlon[1]);
                        }
                        HasLongitude = true;
                        break;
                    case "Magnitude":
                        Magnitude = System.Convert.ToDouble(attr[1]);
                        HasMagnitude = true;
                        break;
                    case "Depth":
                        Depth = System.Convert.ToInt32(attr[1]);
                        HasDepth = true;
                        break;
                    case "EpicenterFlg":
                        EpicenterFlag = System.Convert.ToInt32(attr[1]);
                        HasEpicenterFlag = true;
                        break;
                    case "DepthFlg":
                        DepthFlag = System.Convert.ToInt32(attr[1]);
                        HasDepthFlag = true;
                        break;
                    case "MagnitudeFlg":
                        MagnitudeFlag = System.Convert.ToInt32(attr[1]);
                        HasMagnitudeFlag = true;
                        break;
                    case "HomeLatLon":
                        latlon = attr[1].Split(new char[] { '/' });
                        HomeLatitude = System.Convert.ToDouble(latlon[0]);
                        HomeLongitude = System.Convert.ToDouble(latlon[1]);
                        HasHomeLatLon = true;
                        break;
                    case "SeismicIntensity":
                        // Rebuilds every derived intensity field the same way ParseEarthquakeInfo
                        // does, so the AppEnvironment tables must cover levels 0 to 9 here as
                        // well.
                        SeismicIntensity = System.Convert.ToDouble(attr[1]);
                        UpdateIntensityLevel();
                        IntensityCode = AppEnvironment.IntensityClasses[IntensityLevel];
                        IntensityText = AppEnvironment.IntensityClassTexts[IntensityCode];
                        IntensitySymbol = AppEnvironment.IntensitySigns[IntensityLevel];
                        IntensityLabel = AppEnvironment.IntensityLabels[IntensityLevel];
                        HasIntensity = true;
                        break;
                    case "PSeconds":
                        PSeconds = System.Convert.ToDouble(attr[1]);
                        HasPSeconds = true;
                        break;
                    case "SSeconds":
                        SSeconds = System.Convert.ToDouble(attr[1]);
                        HasSSeconds = true;
                        break;
                    case "Warn":
                        Warn = System.Convert.ToBoolean(attr[1]);
                        HasWarn = true;
                        break;
                    // Diff is accepted and discarded.
                    case "Diff":
                        break;
                    case "ArrTime":
                        // ArrTime is restored here but may be replaced at the end by the arrival
                        // recomputed from OccTime and SSeconds.
                        ArrivalTime = System.DateTime.ParseExact(attr[1], "yyyy/MM/dd HH:mm:ss", AppEnvironment.InvariantCulture);
                        HasArrivalTime = true;
                        break;
                    case "STime":
                        STime = System.Convert.ToInt32(attr[1]);
                        HasSTime = true;
                        break;
                    case "ReviseTime":
                        ReviseTime = System.Convert.ToDouble(attr[1]);
                        HasReviseTime = true;
                        break;
                    case "Training":
                        Training = System.Convert.ToInt32(attr[1]);
                        HasTraining = true;
                        break;
                    case "JMATraining":
                        JmaTrainingCode = System.Convert.ToInt32(attr[1]);
                        HasJmaTraining = true;
                        break;
                    case "Cancel":
                        Cancel = System.Convert.ToBoolean(attr[1]);
                        HasCancel = true;
                        break;
                    case "Status":
                        StatusCode = System.Convert.ToInt32(attr[1]);
                        HasStatus = true;
                        break;
                    case "WarnArea":
                        // Codes are split on &. Empty pieces, such as one left by a trailing &,
                        // are skipped, and a non-numeric piece is dropped on its own. The codes
                        // are appended to the existing WarnAreas rather than replacing it.
                        String[] z = attr[1].Split(new char[] { '&' });
                        if (z.Length == 0) break;
                        int count = z.Length;
                        bool areaAdded = false;
                        for (int i = 0; i < count; i++) {
                            if (z[i].Length < 1) continue;
                            WarnAreaCode warnArea = new WarnAreaCode();
                            try {
                                warnArea.AreaCode = System.Convert.ToInt32(z[i]);
                                WarnAreas.Add(warnArea);
                                areaAdded = true;
                            }
                            catch (System.Exception) { ; } //無視 
                        }
                        if (areaAdded) this.HasWarnArea = true;
                        break;
                    case "DataLineOnly":
                        DataLineOnly = System.Convert.ToBoolean(attr[1]);
                        HasDataLineOnly = true;
                        break;
                    default:
                        break;
                }
            }
            // Sorted once, after all pairs are applied, ascending by code through
            // WarnAreaCode.CompareTo.
            if (WarnAreas.Count > 0) WarnAreas.Sort();
            // The same arrival recomputation as after parsing. A loaded success with OccTime and
            // SSeconds therefore sets UseSArrival, which ToSerialString never stores. A loaded
            // failure withdraws intensity, wave times and arrival even when their keys were
            // present.
            if (CalcSucceeded) {
                if (HasOccTime && HasSSeconds) {
                    SArrivalTime = OccurrenceTime.AddSeconds(SSeconds);
                    UseSArrival = true;
                    ArrivalTime = SArrivalTime;
                    HasArrivalTime = true;
                }
            }
            else {
                HasIntensity = false;
                HasPSeconds = false;
                HasSSeconds = false;
                HasArrivalTime = false;
                UseSArrival = false;
            }
        }
        #endregion //外部入出力
        /// <summary>
        /// 到達までの残り時間を現在時刻より計算します。
        /// </summary>
        /// <returns>残り時間[秒]</returns>
        public int GetRemainingSeconds() {
            // Counts down to SArrivalTime when UseSArrival is set and to ArrivalTime otherwise.
            // The count is measured from the current time moved forward by ReviseTime when
            // HasReviseTime is set, so a ReviseTime of 2.5 makes the result 2.5 seconds smaller.
            TimeSpan nokori;
            if (UseSArrival) {
                nokori = SArrivalTime - DateTime.Now.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            else {
                nokori = ArrivalTime - DateTime.Now.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            // Ceiling rounds toward positive infinity: 2.1 seconds left gives 3, and -0.9 gives 0,
            // so the value turns negative only after a full second has passed.
            return (int)System.Math.Ceiling(nokori.TotalSeconds);
        }
        /// <summary>
        /// 到達までの残り時間を指定時刻nowTimeより計算して返します。
        /// </summary>
        /// <param name="nowTime">指定時刻</param>
        /// <returns>残り時間[秒]</returns>
        public int GetRemainingSeconds(DateTime nowTime) {
            // Same as the parameterless overload but measured from nowTime, so a caller can
            // compute several values against one fixed instant.
            TimeSpan nokori;
            if (UseSArrival) {
                nokori = SArrivalTime - nowTime.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            else {
                nokori = ArrivalTime - nowTime.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            return (int)System.Math.Ceiling(nokori.TotalSeconds);
        }
        /// <summary>
        /// 到達までの残り時間を現在時刻より計算して返します。
        /// </summary>
        /// <returns>残り時間[秒]</returns>
        public double GetRemainingTotalSeconds() {
            // The unrounded count, for example 2.1 rather than 3; it is negative once the arrival
            // has passed.
            TimeSpan nokori;
            if (UseSArrival) {
                nokori = SArrivalTime - DateTime.Now.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            else {
                nokori = ArrivalTime - DateTime.Now.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            return nokori.TotalSeconds;
        }
        /// <summary>
        /// Unrounded remaining seconds measured from nowTime plus the correction, using the same
        /// choice between SArrivalTime and ArrivalTime as the other overloads.
        /// </summary>
        public double GetRemainingTotalSeconds(DateTime nowTime) {
            TimeSpan nokori;
            if (UseSArrival) {
                nokori = SArrivalTime - nowTime.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            else {
                nokori = ArrivalTime - nowTime.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            return nokori.TotalSeconds;
        }
        /// <summary>
        /// Remaining time in milliseconds from the current clock plus the correction, unrounded;
        /// 2.1 seconds left gives 2100.
        /// </summary>
        public double GetRemainingMilliseconds() {
            TimeSpan nokori;
            if (UseSArrival) {
                nokori = SArrivalTime - DateTime.Now.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            else {
                nokori = ArrivalTime - DateTime.Now.AddSeconds((HasReviseTime ? ReviseTime : 0));
            }
            return nokori.TotalMilliseconds;
        }
        /// <summary>
        /// 補正秒数を加えた現在時刻を返します。
        /// </summary>
        /// <returns>補正済みの現在時刻</returns>
        public DateTime GetAdjustedNow() {
            // The same corrected clock that every remaining-time method subtracts from its target.
            return DateTime.Now.AddSeconds(HasReviseTime ? ReviseTime : 0);
        }
        /// <summary>
        /// 整数型の秒数を単純化したTimeSpanに変換して返します。
        /// </summary>
        /// <param name="sec">秒数</param>
        /// <returns>単純化したTimeSpan</returns>
        public TimeSpan ToTimeSpan(int sec) {
            // Returns the magnitude of sec as a TimeSpan, dropping the sign so that a passed
            // countdown can be shown as elapsed time; -75 gives 1 minute 15 seconds.
            // DateTime.AddSeconds throws ArgumentOutOfRangeException if the result would pass
            // DateTime.MaxValue.
            return DateTime.MinValue.AddSeconds(sec < 0 ? -sec : sec) - DateTime.MinValue;
        }
        /// <summary>
        /// 小数型の秒数を単純化したTimeSpanに変換して返します。
        /// </summary>
        /// <param name="sec">秒数</param>
        /// <returns>単純化したTimeSpan</returns>
        public TimeSpan ToTimeSpan(double sec) {
            // Double overload with the same sign dropping; for example, -2.5 gives 2.5 seconds.
            return DateTime.MinValue.AddSeconds(sec < 0 ? -sec : sec) - DateTime.MinValue;
        }
        /// <summary>
        /// 緊急地震速報情報を表示用のテキストにして返します。
        /// </summary>
        /// <returns>整形済みのEEW情報</returns>
        public string BuildDisplayText() {
            // The date pattern pads the year to width 4 and the minutes and seconds to two digits
            // but leaves month, day and hour unpadded, so a time of 9:05:07 prints as 9:05:07.
            const string dateFormat = "{0, 4}/{1}/{2} {3}:{4:00}:{5:00}";
            const string noDate = "----/--/-- --:--:--";
            StringBuilder sb = new StringBuilder();
            sb.Append("読み込み完了。\r\n");
            sb.Append("-------------------------------------------------------\r\n");
            // The training marker from the data line takes precedence; the other training flag is
            // shown only when that marker is absent or zero.
            if (HasJmaTraining && JmaTrainingCode != 0) {
                sb.Append("\u3000[訓練(気象庁)]\r\n");
            }
            else if (HasTraining && Training != 0) {
                sb.Append("\u3000[訓練]\r\n");
            }
            sb.Append("\u3000緊急地震速報: ");
            // The countdown is shown only for an S-wave derived arrival. An arrival taken from a
            // notice prints as unknown here, although it still appears in the arrival date below.
            if (UseSArrival) {
                int remaining = GetRemainingSeconds();
                // A negative count is shown as time ago. -3725 becomes 3725 seconds, that is 1
                // hour, 2 minutes and 5 seconds, printed as 1時間2分5秒前; -75 gives 1分15秒前 and -20
                // gives 20秒前.
                if (remaining < 0) {
                    TimeSpan elapsed = ToTimeSpan(remaining);
                    if (elapsed.TotalHours >= 1) {
                        // Hours are the total count, so an elapsed time longer than a day still
                        // prints in hours, followed by the minutes within the last hour.
                        sb.Append(((int)elapsed.TotalHours).ToString() + "時間");
                        sb.Append(elapsed.Minutes.ToString() + "分");
                    }
                    else if (elapsed.TotalMinutes >= 1) {
                        sb.Append(((int)elapsed.TotalMinutes).ToString() + "分");
                    }
                    sb.Append(elapsed.Seconds.ToString() + "秒前");
                }
                else {
                    // Zero or more prints as seconds until arrival, down to 0秒後 during the last
                    // second.
                    sb.Append(remaining.ToString() + "秒後");
                }
            }
            else {
                sb.Append("不明秒後");
            }
            // Shows the class text followed by its label, or 不明 when HasIntensity is clear, which
            // includes after a failed calculation.
            sb.Append("\u3000震度" + (HasIntensity ? IntensityText + IntensityLabel : "不明") + "\r\n");
            sb.Append("-------------------------------------------------------\r\n");
            // The report line reads like [第3報(警報: キャンセル・最終報)]. The warning and status parts are
            // each optional, and the parentheses are dropped when both are empty.
            sb.Append("\u3000[第" + (HasReportNo ? ReportNo.ToString() : "-") + "報");
            StringBuilder warnSb = new StringBuilder();
            StringBuilder statusSb = new StringBuilder();
            if (HasWarn && Warn) warnSb.Append("警報");
            // A cancel combined with a non-zero status prints both; a non-zero status alone prints
            // 最終報.
            if (HasCancel && Cancel) {
                if (HasStatus && StatusCode != 0) statusSb.Append("キャンセル・最終報");
                else statusSb.Append("キャンセル報");
            }
            else if (HasStatus && StatusCode != 0) {
                statusSb.Append("最終報");
            }
            string warnText = warnSb.ToString();
            string statusText = statusSb.ToString();
            if (warnText != "" && statusText != "") sb.Append("(" + warnText + ": " + statusText + ")");
            else if (warnText != "") sb.Append("(" + warnText + ")");
            else if (statusText != "") sb.Append("(" + statusText + ")");
            sb.Append("]\r\n");
            sb.Append("\u3000震源");
            // Coordinates print with one decimal and their hemisphere letter, as in (35.6N,139.7E)
            // 10km; missing parts fall back to dashed placeholders and 深度不明.
            sb.Append("(" + (HasLatitude ? string.Format("{0:F1}{1}", Latitude, (LatitudeHemisphere != '\0' ? LatitudeHemisphere.ToString() : "")) : "--.-N")
                + "," + (HasLongitude ? string.Format("{0:F1}{1}", Longitude, (LongitudeHemisphere != '\0' ? LongitudeHemisphere.ToString() : "")) : "---.-E")
                + ")" + (HasDepth ? " " + Depth.ToString() + "km" : " 深度不明") + "\r\n");
            sb.Append("\u3000マグニチュード: " + (HasMagnitude ? Magnitude.ToString("F1") : "不明") + "\r\n");
            sb.Append("\r\n");
            sb.Append("\u3000[日時情報]\r\n");
            sb.Append("\u3000発生日時: ");
            if (HasOccTime) sb.Append(string.Format(dateFormat, OccurrenceTime.Year, OccurrenceTime.Month, OccurrenceTime.Day, OccurrenceTime.Hour, OccurrenceTime.Minute, OccurrenceTime.Second) + "\r\n");
            else sb.Append(noDate + "\r\n");
            sb.Append("\u3000発報日時: ");
            if (HasAnnTime) sb.Append(string.Format(dateFormat, AnnounceTime.Year, AnnounceTime.Month, AnnounceTime.Day, AnnounceTime.Hour, AnnounceTime.Minute, AnnounceTime.Second) + "\r\n");
            else sb.Append(noDate + "\r\n");
            sb.Append("\u3000到達日時: ");
            // The arrival printed here is ArrivalTime, which holds either the S-wave derived time
            // or a notice time.
            if (HasArrivalTime) sb.Append(string.Format(dateFormat, ArrivalTime.Year, ArrivalTime.Month, ArrivalTime.Day, ArrivalTime.Hour, ArrivalTime.Minute, ArrivalTime.Second));
            else sb.Append(noDate);
            sb.Append("\r\n");
            // Area names are looked up per code and laid out in rows, each name prefixed by an
            // ideographic space. line tracks the current row: when adding a name pushes its
            // ShiftJis byte count past 53, a line break is written and the row restarts with just
            // that name. A row therefore exceeds 53 only when it holds a single long name.
            if (HasWarnArea && WarnAreas.Count > 0) {
                sb.Append("\r\n");
                sb.Append("\u3000[警報地域]");
                sb.Append("\r\n");
                StringBuilder line = new StringBuilder();
                for (int i = 0; i < WarnAreas.Count; i++) {
                    try {
                        line.Append("\u3000").Append(AppEnvironment.WarningAreaNames.Name(((WarnAreaCode)WarnAreas[i]).AreaCode));
                        if (AppEnvironment.ShiftJis.GetByteCount(line.ToString()) > 53) {
                            // 一行が長くなったら改行する
                            line.Clear();
                            line.Append("\u3000").Append(AppEnvironment.WarningAreaNames.Name(((WarnAreaCode)WarnAreas[i]).AreaCode));
                            sb.Append("\r\n");
                            sb.Append("\u3000").Append(AppEnvironment.WarningAreaNames.Name(((WarnAreaCode)WarnAreas[i]).AreaCode));
                        }
                        else {
                            sb.Append("\u3000").Append(AppEnvironment.WarningAreaNames.Name(((WarnAreaCode)WarnAreas[i]).AreaCode));
                        }
                    }
                    catch (System.Exception) { ; } //無視
                }
                // A blank line and a note about where the area names come from close the list.
                sb.Append("\r\n\r\n");
                sb.Append("\u3000※SignalNow Professional上の警報地域名です。\r\n");
            }
            // The closing rule line carries a training tag when either training flag is non-zero.
            if ((HasJmaTraining && JmaTrainingCode != 0) || (HasTraining && Training != 0)) {
                sb.Append("-----------------------------------[訓練]緊急地震速報--");
            }
            else {
                sb.Append("-----------------------------------------緊急地震速報--");
            }
            return sb.ToString();
        }
        /// <summary>
        /// このインスタンスの複製を返します。
        /// </summary>
        public object Clone() {
            // DeepClone from Force.DeepCloner copies the whole object graph, so the copy gets its
            // own WarnAreas list rather than sharing the original's.
            return this.DeepClone();
        }
    }
}
