using System.Drawing;
using System.Windows.Forms;
using Alarm.Core;

namespace Alarm
{
    /// <summary>
    /// Asks for the morning reminder text when an alarm is set with the morning reminder option
    /// on. OK stores the text in the settings; Cancel keeps the old text.
    /// </summary>
    public class MorningReminder : Form
    {
        private TextBox reminderTextBox;

        public MorningReminder()
        {
            Label promptLabel = new Label();
            promptLabel.Text = "Remind me of this when the alarm goes off:";
            promptLabel.Location = new Point(12, 9);
            promptLabel.AutoSize = true;

            reminderTextBox = new TextBox();
            reminderTextBox.Multiline = true;
            reminderTextBox.ScrollBars = ScrollBars.Vertical;
            reminderTextBox.Text = AlarmRegistry.GetMorningReminderText();
            reminderTextBox.Location = new Point(12, 28);
            reminderTextBox.Size = new Size(260, 95);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(116, 130);
            okButton.Click += new System.EventHandler(this.OK_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(197, 130);

            this.Text = "Morning Reminder";
            this.ClientSize = new Size(284, 165);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = cancelButton;
            this.Controls.Add(promptLabel);
            this.Controls.Add(reminderTextBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
        }

        private void OK_Click(object sender, System.EventArgs e)
        {
            AlarmRegistry.SetMorningReminderText(reminderTextBox.Text);
            AlarmRegistry.Save();
            this.DialogResult = DialogResult.OK;
        }
    }
}
