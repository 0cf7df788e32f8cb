using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Alarm.Core;
using Alarm.Properties;

namespace Alarm
{
    /// <summary>
    /// Offers the update that UpdateCheck found: its version, release date and release notes.
    /// Download fetches the new program into the Updates folder, checks its MD5 and then sets
    /// AlarmMain.patchToApply, so the main window closes and Program.Main starts the file.
    /// </summary>
    public class Update : Form
    {
        /// <summary>
        /// Where the update is saved: the Updates folder under the app data, by its name on the site.
        /// </summary>
        public static string LocalFile
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm", Resources.UpdateLocalFolder), Path.GetFileName(UpdateCheck.Filename.Trim())); }
        }

        public Update()
        {
            Label versionLabel = new Label();
            versionLabel.Text = "Version " + UpdateCheck.Version.Trim() + " of the " + Resources.AppName + " (released " + UpdateCheck.ReleaseDate.Trim() + ") is available.";
            versionLabel.Location = new Point(12, 9);
            versionLabel.Size = new Size(360, 30);

            TextBox notesTextBox = new TextBox();
            notesTextBox.Multiline = true;
            notesTextBox.ReadOnly = true;
            notesTextBox.ScrollBars = ScrollBars.Vertical;
            notesTextBox.Location = new Point(12, 42);
            notesTextBox.Size = new Size(360, 130);
            try
            {
                if (UpdateCheck.ReleaseNotesFilename.Trim() != "")
                    notesTextBox.Text = new WebClient().DownloadString(Resources.UpdateSiteAddress1 + UpdateCheck.ReleaseNotesFilename.Trim()).Replace("\r", "").Replace("\n", "\r\n");
            }
            catch
            {
                notesTextBox.Text = "The release notes are not available.";
            }

            Button downloadButton = new Button();
            downloadButton.Text = "Download";
            downloadButton.Location = new Point(216, 180);
            downloadButton.Click += new EventHandler(this.Download_Click);

            Button laterButton = new Button();
            laterButton.Text = "Later";
            laterButton.DialogResult = DialogResult.Cancel;
            laterButton.Location = new Point(297, 180);

            this.Text = "Update Available";
            this.ClientSize = new Size(384, 215);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.CancelButton = laterButton;
            this.Controls.Add(versionLabel);
            this.Controls.Add(notesTextBox);
            this.Controls.Add(downloadButton);
            this.Controls.Add(laterButton);
        }

        private void Download_Click(object sender, EventArgs e)
        {
            byte[] data;
            try
            {
                data = new WebClient().DownloadData(Resources.UpdateSiteAddress1 + UpdateCheck.Filename.Trim());
            }
            catch
            {
                MessageBox.Show(Resources.UpdateErrorMessage, Resources.UpdateErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A download whose MD5 differs from the site's is not kept.
            string md5 = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(data)).Replace("-", "");
            if (!md5.Equals(UpdateCheck.UpdateMD5.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                Constants.DisplayMsg(Enums.MessageType.Error, "Damaged Download", "The downloaded update does not match its MD5 checksum, so it was not saved.  Please try again later.");
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(LocalFile));
            File.WriteAllBytes(LocalFile, data);

            AlarmMain.patchToApply = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
