using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alarm
{
    /// <summary>
    /// Chooses the main window's theme. The Custom theme takes its three colours from the
    /// colour buttons. OK makes the choice the current theme and saves it; the main window then
    /// applies it.
    /// </summary>
    public class ThemeSelect : Form
    {
        private ComboBox themeComboBox;
        private Button[] colorButtons = new Button[3];

        public ThemeSelect()
        {
            if (Theme.IsInitialized() == false) Theme.InitializeTheme();

            themeComboBox = new ComboBox();
            themeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            themeComboBox.Items.AddRange(Enum.GetNames(typeof(Enums.Theme)));
            themeComboBox.SelectedItem = Theme.CurrentTheme.ToString();
            themeComboBox.Location = new Point(12, 12);
            themeComboBox.Size = new Size(200, 21);
            themeComboBox.SelectedIndexChanged += new EventHandler(this.Theme_Changed);

            string[] colorNames = { "Background...", "Small Text...", "Large Text..." };
            for (int i = 0; i < 3; i++)
            {
                colorButtons[i] = new Button();
                colorButtons[i].Text = colorNames[i];
                colorButtons[i].Location = new Point(12 + 85 * i, 45);
                colorButtons[i].Size = new Size(80, 23);
                colorButtons[i].Tag = i;
                colorButtons[i].Click += new EventHandler(this.Color_Click);
                this.Controls.Add(colorButtons[i]);
            }

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(101, 80);
            okButton.Click += new EventHandler(this.OK_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(182, 80);

            this.Text = "Change Theme";
            this.ClientSize = new Size(269, 115);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Controls.Add(themeComboBox);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.Theme_Changed(this, EventArgs.Empty);
        }

        private void Theme_Changed(object sender, EventArgs e)
        {
            foreach (Button b in colorButtons)
                b.Enabled = (string)themeComboBox.SelectedItem == Enums.Theme.Custom.ToString();
        }

        private void Color_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            int which = (int)((Button)sender).Tag;
            dialog.Color = which == 0 ? Theme.CustomTheme.BackgroundColor : which == 1 ? Theme.CustomTheme.SmallTextColor : Theme.CustomTheme.LargeTextColor;
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            if (which == 0) Theme.CustomTheme.BackgroundColor = dialog.Color;
            else if (which == 1) Theme.CustomTheme.SmallTextColor = dialog.Color;
            else Theme.CustomTheme.LargeTextColor = dialog.Color;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // The custom theme keeps the current large font when none was ever stored.
            if (Theme.CustomTheme.LargeTextFont == null) Theme.CustomTheme.LargeTextFont = Theme.LargeTextFont;

            // Each theme has its SetTheme<name> method.
            typeof(Theme).GetMethod("SetTheme" + themeComboBox.SelectedItem).Invoke(null, null);
            Theme.SaveTheme();
            this.DialogResult = DialogResult.OK;
        }
    }
}
