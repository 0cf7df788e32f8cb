using System;
using System.Drawing;
using System.Windows.Forms;
using Alarm.Core;

namespace Alarm
{
    /// <summary>
    /// Chooses the main window's theme. The Custom theme takes its three colours from the
    /// colour buttons. OK makes the choice the current theme and saves it (ColorScheme, the
    /// fuller of the two theme classes); the main window then applies it.
    /// </summary>
    public class ThemeSelect : Form
    {
        private ComboBox themeComboBox;
        private Button[] colorButtons = new Button[3];
        private Color[] customColors = new Color[3];

        public ThemeSelect()
        {
            if (ColorScheme.IsInitialized() == false) ColorScheme.InitializeColorScheme();

            customColors[0] = ColorScheme.CustomColorScheme.BackgroundColor;
            customColors[1] = ColorScheme.CustomColorScheme.SmallTextColor;
            customColors[2] = ColorScheme.CustomColorScheme.LargeTextColor;

            themeComboBox = new ComboBox();
            themeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            themeComboBox.Items.AddRange(Enum.GetNames(typeof(ColorSchemes)));
            themeComboBox.SelectedItem = ColorScheme.CurrentColorScheme.ToString();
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
                b.Enabled = (string)themeComboBox.SelectedItem == ColorSchemes.Custom.ToString();
        }

        private void Color_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            int which = (int)((Button)sender).Tag;
            dialog.Color = customColors[which];
            if (dialog.ShowDialog(this) == DialogResult.OK) customColors[which] = dialog.Color;
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // The custom colours change only here, so Cancel leaves them as they were.
            ColorScheme.CustomColorScheme.BackgroundColor = customColors[0];
            ColorScheme.CustomColorScheme.SmallTextColor = customColors[1];
            ColorScheme.CustomColorScheme.LargeTextColor = customColors[2];

            // Each theme has its Set<name>ColorScheme method.
            typeof(ColorScheme).GetMethod("Set" + themeComboBox.SelectedItem + "ColorScheme").Invoke(null, null);
            ColorScheme.SaveColorScheme();
            this.DialogResult = DialogResult.OK;
        }
    }
}
