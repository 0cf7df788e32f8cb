using System.Drawing;
using System.Windows.Forms;
using Alarm.Properties;

namespace Alarm
{
    /// <summary>
    /// The about box: the program's name and version.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label nameLabel = new Label();
            nameLabel.Text = Resources.AppName + " " + Resources.AppVersion;
            nameLabel.Location = new Point(12, 15);
            nameLabel.AutoSize = true;

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(95, 50);

            this.Text = "About " + Resources.AppName;
            this.ClientSize = new Size(265, 85);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = okButton;
            this.Controls.Add(nameLabel);
            this.Controls.Add(okButton);
        }
    }
}
