using System.Drawing;
using System.Windows.Forms;
using Alarm.Core;

namespace Alarm.Forms
{
    /// <summary>
    /// First-start wizard, step two: whether Windows Update may restart the computer while the
    /// alarm runs. OK stores the choice; the wizard saves the settings afterwards.
    /// </summary>
    public class WindowsUpdate : Form
    {
        private CheckBox preventRestartCheckBox;

        public WindowsUpdate()
        {
            preventRestartCheckBox = new CheckBox();
            preventRestartCheckBox.Text = "Keep Windows Update from restarting the computer while the Alarm runs";
            preventRestartCheckBox.Checked = AlarmRegistry.GetPreventWindowsUpdateRestart();
            preventRestartCheckBox.Location = new Point(12, 12);
            preventRestartCheckBox.Size = new Size(300, 36);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(237, 55);
            okButton.Click += new System.EventHandler(this.OK_Click);

            this.Text = "Windows Update";
            this.ClientSize = new Size(324, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = okButton;
            this.Controls.Add(preventRestartCheckBox);
            this.Controls.Add(okButton);
        }

        private void OK_Click(object sender, System.EventArgs e)
        {
            AlarmRegistry.SetPreventWindowsUpdateRestart(preventRestartCheckBox.Checked);
            this.DialogResult = DialogResult.OK;
        }
    }
}
