using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net;
using System.Net.NetworkInformation;


using Alarm.Properties;
using Alarm;
using System.IO;


namespace Alarm.Core
{
    //static class that is responsible for checking version over the internet and for downloading new revisions of Alarm - both PC Alarm and Remote Alarm
    static class UpdateCheck
    {

        private static string m_strFilename;        //filename of new .exe file that is to be copied locally as Alarm.exe, specified on webserver
        private static string m_strReleaseNotesFilename;    // filename of release notes on webserver.  text is opened and displayed in txtRelNotes of frmUpdate.  This is set to blank if no file available
        private static string m_strReleaseDate; // release date of newest version
        private static string m_strVersion; // version number of newest version
        private static string m_strUpdateMD5;   // md5 hash of newest version. obtained from text doc on webserver.  Used to verify integrity of downloaded .exe file.

        public static bool Error = false;   // typically error occurs if alarm server is down, or there is no internet connection

        /// <summary>
        /// File name for new EXE file from server
        /// </summary>
        public static string Filename
        {
            get { return m_strFilename; }
        }


        public static string ReleaseNotesFilename
        {
            get { return m_strReleaseNotesFilename;  }
        }


        public static string ReleaseDate
        {
            get { return m_strReleaseDate;  }
        }


        public static string Version
        {
            get { return m_strVersion; }
        }


        public static string UpdateMD5
        {
            get { return m_strUpdateMD5; }
        }



        /// <summary>
        /// Determine if an update is available on the internet
        /// </summary>
        /// <param name="suppressErrors">If TRUE, no error messages will be displayed</param>
        /// <returns></returns>
        public static bool UpdateAvailable(bool suppressErrors)
        {
            string strRead = "";

            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();

                strRead = wc.DownloadString(Resources.UpdateSiteAddress1 + Resources.UpdateSiteAddress2 + AlarmRegistry.GetUpdateBranch() + Resources.UpdateSiteAddress3 + Resources.AppVersionID);
            }
            catch
            {
                // error
                Error = true;

                if (!suppressErrors)
                {
                    MessageBox.Show(Resources.UpdateErrorMessage, Resources.UpdateErrorCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Any exception from the download ends here, before the last-check time is stored,
                // so a failed attempt does not count as a check.
                return false;
            }

            //no error.  Parse and store strRead to region-specific variables

            // store current date and time as now the last update check 
            AlarmRegistry.SetLastUpdateCheck(CreateUpdateTimeID());
           

            //spit string based upon newline delimiter
            string[] strArray = strRead.Split('\n');
            

            // The last-check time is already stored at this point, so a reply with fewer than five
            // lines still counts as a check. Lines after the fifth are ignored.
            if (strArray.Length >= 5)
            {
                //parse strArray such that:
                // 1st item is version number
                // 2nd item is filename on webserver (relative file path)
                // 3rd item is release notes filename on webserver (relative file path)
                // 4th item is release date
                // 5th item is update MD5

                m_strVersion = strArray[0];
                m_strFilename = strArray[1];
                m_strReleaseNotesFilename = strArray[2];
                m_strReleaseDate = strArray[3];
                m_strUpdateMD5 = strArray[4];

                // True only means the reply had at least five lines. No version comparison is done
                // here.
                Error = false;
                return true;
            }
            else
            {
                //not enough array items.  Some problem must have occured
                Error = false;
                // Error stays false here, so callers can tell a short reply from a failed
                // download. The fields keep the values from the last full parse, if any.
                return false;
            }
        }

        /// <summary>
        /// Calculates integer time equivalent equal to the number of days since 1980..at 12am
        /// </summary>
        /// <returns></returns>
        public static int CreateUpdateTimeID()
        {
            int years;
            int iTotalDays;
            int iMonth;
            int i;

            years = DateTime.Now.Year - 1980;

            // Every year since 1980 counts as 365 days here.
            iTotalDays = (years * 365);

            iMonth = DateTime.Now.Month - 1;

            // Adds the days of each month already finished, counting down from the previous month.
            // February always counts 28, and month 12 is never reached because iMonth is at most
            // 11. For 5 March 2000: 20*365 = 7300, plus 28 and 31 = 7359, plus 5 = 7364.
            for (i=iMonth;i>0;i--)
            {
                switch (i)
                {
                    case (1):
                    case (3):
                    case (5):
                    case (7):
                    case (8):
                    case (10):
                        iTotalDays += 31;
                        break;
                    case 2:
                        iTotalDays += 28;
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        iTotalDays += 30;
                        break;

                }
            }

            // The day of the month adds 1 to 31, so 1 January 1980 gives 1.
            iTotalDays += DateTime.Now.Day;


            return iTotalDays;
        }
    }
}
