/*
 * Parses the customer file with a forward-only XmlReader. ConfigReader walks the nodes until the
 * Config end tag and hands each ApplicationServer element to ServerSettings. ServerSettings reads
 * the proxy switch, host and port until its own end tag. Both return success as a bool while
 * keeping whatever values they managed to read.
 */
using System;
using System.Xml;

namespace AlarmReporting {
    ////////////////////////////////////////
    // ConfigReaderクラス
    ////////////////////////////////////////
    internal class ConfigReader
    {
        /// <summary>
        /// Created in the constructor, so it is never null and holds defaults until ReadConfig
        /// fills it.
        /// </summary>
        public ServerSettings Server;

        public ConfigReader()
        {
            Server = new ServerSettings();
        }

        ////////////////////////////////////////
        // XMLファイルを解析し、設定値に格納する
        ////////////////////////////////////////
        public bool ReadConfig(XmlReader xmlreader)
        {
            int nReadCount = 0;
            bool blReturn = true;

            try
            {
                // After ReadServer consumes an ApplicationServer section, the reader sits on its
                // end tag, and the next Read resumes after it.
                while (xmlreader.Read())
                {
                    // 終了判定
                    if (xmlreader.NodeType == XmlNodeType.EndElement && xmlreader.LocalName == "Config")
                    {
                        break;
                    }

                    // 各要素の情報を取得
                    if (xmlreader.NodeType == XmlNodeType.Element)
                    {

                        // 詳細設定情報を取得する
                        try
                        {
                            switch (xmlreader.LocalName)
                            {
                                case "ApplicationServer":
                                    // &= keeps false once any section fails; with several
                                    // ApplicationServer elements, later ones overwrite the same
                                    // fields.
                                    blReturn &= Server.ReadServer(xmlreader);
                                    nReadCount++;
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            // A failure in one element is recorded, and the loop continues with
                            // the next node.
                            blReturn = false;
                        }
                    }
                }

                // XMLから取得した数のチェック
                if (nReadCount < 1)
                {
                    // The read fails when no ApplicationServer element was found, even if the XML
                    // parsed.
                    blReturn = false;
                }
                else
                {
                    return blReturn;
                }
            }
            catch (Exception)
            {
                // Malformed XML makes Read throw, and the exception lands here.
                blReturn = false;
            }

            return blReturn;
        }
    }

    ////////////////////////////////////////
    // ServerSettingsクラス
    ////////////////////////////////////////
    internal class ServerSettings
    {
        /// <summary>
        /// Stays false unless Use parses as true, so getIp and postToSite set no proxy of their own
        /// by default.
        /// </summary>
        public bool Enabled;
        public string IpAddress = "";
        public int Port;

        ////////////////////////////////////////
        // XMLファイルを解析し、設定値に格納する
        ////////////////////////////////////////
        public bool ReadServer(XmlReader xmlreader)
        {
            int nReadCount = 0;
            bool blReturn = true;

            try
            {
                while (xmlreader.Read())
                {
                    // 終了判定
                    if (xmlreader.NodeType == XmlNodeType.EndElement && xmlreader.LocalName == "ApplicationServer")
                    {
                        break;
                    }

                    // 各要素の情報を取得
                    if (xmlreader.NodeType == XmlNodeType.Element)
                    {

                        // 詳細設定情報を取得する
                        try
                        {
                            switch (xmlreader.LocalName)
                            {
                                case "Use":
                                    // XmlConvert.ToBoolean accepts true, false, 1 and 0; any other
                                    // text throws and marks the read as failed.
                                    Enabled = XmlConvert.ToBoolean(xmlreader.ReadString());
                                    nReadCount++;
                                    break;
                                case "IP-Address":
                                    IpAddress = xmlreader.ReadString();
                                    nReadCount++;
                                    break;
                                case "PortNo":
                                    // Text that is not a valid Int32 throws, which leaves Port at
                                    // its previous value.
                                    Port = XmlConvert.ToInt32(xmlreader.ReadString());
                                    nReadCount++;
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            blReturn = false;
                        }
                    }
                }

                // XMLから取得した数のチェック
                if (nReadCount < 3)
                {
                    // Success needs three counted elements. Every occurrence counts, so Use, Use
                    // and PortNo also reach 3 without any IP-Address.
                    blReturn = false;
                }
                else
                {
                    return blReturn;
                }
            }
            catch (Exception)
            {
                blReturn = false;
            }
            return blReturn;
        }
    }
}
