using System.Drawing;
using System.Windows.Forms;
using Alarm.Core;

namespace Alarm
{
    /// <summary>
    /// Shows the morning reminder text while the alarm goes off (the main window's reminder link).
    /// </summary>
    public class MorningReminderDisplay : Form
    {
        public MorningReminderDisplay()
        {
            TextBox reminderTextBox = new TextBox();
            reminderTextBox.Multiline = true;
            reminderTextBox.ReadOnly = true;
            reminderTextBox.ScrollBars = ScrollBars.Vertical;
            reminderTextBox.Text = AlarmRegistry.GetMorningReminderText();
            reminderTextBox.Location = new Point(12, 12);
            reminderTextBox.Size = new Size(260, 110);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(197, 130);

            this.Text = "Morning Reminder";
            this.ClientSize = new Size(284, 165);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = okButton;
            this.Controls.Add(reminderTextBox);
            this.Controls.Add(okButton);
        }
    }
}
