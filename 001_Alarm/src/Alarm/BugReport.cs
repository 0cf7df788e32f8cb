using System.Drawing;
using System.Windows.Forms;
using Alarm.Properties;

namespace Alarm
{
    /// <summary>
    /// Reports a bug: the description goes into a new e-mail to the feedback address, as the
    /// options window's suggestion link does.
    /// </summary>
    public class BugReport : Form
    {
        private TextBox descriptionTextBox;

        public BugReport()
        {
            Label promptLabel = new Label();
            promptLabel.Text = "What went wrong?";
            promptLabel.Location = new Point(12, 9);
            promptLabel.AutoSize = true;

            descriptionTextBox = new TextBox();
            descriptionTextBox.Multiline = true;
            descriptionTextBox.ScrollBars = ScrollBars.Vertical;
            descriptionTextBox.Location = new Point(12, 28);
            descriptionTextBox.Size = new Size(260, 95);

            Button sendButton = new Button();
            sendButton.Text = "Send";
            sendButton.Location = new Point(116, 130);
            sendButton.Click += new System.EventHandler(this.Send_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(197, 130);

            this.Text = "Report a Bug";
            this.ClientSize = new Size(284, 165);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = cancelButton;
            this.Controls.Add(promptLabel);
            this.Controls.Add(descriptionTextBox);
            this.Controls.Add(sendButton);
            this.Controls.Add(cancelButton);
        }

        private void Send_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("mailto:feedback@mail.example?Subject=" + System.Uri.EscapeDataString(Resources.AppName + " " + Resources.AppVersion + " Bug Report")
                    + "&Body=" + System.Uri.EscapeDataString(descriptionTextBox.Text));
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                Constants.DisplayMsg(Enums.MessageType.Error, "Unable to Send", "No e-mail program could be opened to send the report.");
            }
        }
    }
}
