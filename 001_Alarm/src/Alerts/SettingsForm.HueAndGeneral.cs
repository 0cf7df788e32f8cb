/*
 * Handles the remote-access, Hue lighting and general sections of the settings form, mostly by
 * copying one control's value into CurrentSettings. The edit-button handlers copy a light group
 * into a dialog's value object and show the dialog modally. On OK they copy the result back and
 * queue a label or cell refresh with BeginInvoke. The Apply methods build a LightStateUpdate and
 * pass it to BridgeClient.Send with the form's bridge address, id and number. To build it they
 * convert RGB to xyY with ColorMine and turn Kelvin into mireds. Per-bulb controls locate their
 * LightEntry by parsing a three-character Tag into row and column.
 */
#region

using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Alerts.Lights;
using ColorMine.ColorSpaces;
using BridgeClient = Alerts.AppStartup.Services.BridgeClient;
#endregion

namespace Alerts
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Like the other one-line handlers here, this casts sender to a specific control type, so
        /// wiring it to a different control throws InvalidCastException.
        /// </summary>
        private void OnHostChanged(object sender, EventArgs e)
        {
            CurrentSettings.Remote.HostEnabled = ((CheckBox)sender).Checked;
        }

        private void OnUserChanged(object sender, EventArgs e)
        {
            CurrentSettings.Remote.User = ((TextBox)sender).Text;
        }

        private void OnPortChanged(object sender, EventArgs e)
        {
            // NumericUpDown.Value is a decimal, and the explicit int cast truncates toward zero,
            // so 8080.9 is stored as 8080.
            CurrentSettings.Remote.Port = (int)((NumericUpDown)sender).Value;
        }

        private void OnEditDefaultWhiteClick(object sender, EventArgs e)
        {
            // The dialog works on a separate WhiteLightValues object filled field by field below.
            // This method writes DefaultWhite only in the OK branch, so Cancel leaves those four
            // settings as they were.
            WhiteLightDialog dialog = new WhiteLightDialog(CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber);
            WhiteLightDialog.WhiteLightValues values = new WhiteLightDialog.WhiteLightValues();
            values.Brightness = CurrentSettings.Hue.DefaultWhite.Brightness;
            values.UseTemperature = CurrentSettings.Hue.DefaultWhite.UseTemperature;
            values.Temperature = CurrentSettings.Hue.DefaultWhite.Temperature;
            values.On = CurrentSettings.Hue.DefaultWhite.On;
            dialog.SetValues(values);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                WhiteLightDialog.WhiteLightValues result = dialog.GetValues();
                CurrentSettings.Hue.DefaultWhite.Brightness = result.Brightness;
                CurrentSettings.Hue.DefaultWhite.UseTemperature = result.UseTemperature;
                CurrentSettings.Hue.DefaultWhite.Temperature = result.Temperature;
                CurrentSettings.Hue.DefaultWhite.On = result.On;
                // BeginInvoke posts RefreshPrimaryLabels to the form's message queue, so it runs
                // after this handler has returned rather than inside it.
                BeginInvoke(new MethodInvoker(RefreshPrimaryLabels));
            }
            // A form shown with ShowDialog is not disposed when it closes, so the dialog is
            // released here explicitly.
            dialog.Dispose();
        }

        /// <summary>
        /// Draws only when DefaultWhite uses a temperature; otherwise nothing is painted and the
        /// control's own background shows. The fill size comes from PercentPanel.
        /// </summary>
        private void OnDefaultWhiteSwatchPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            if (CurrentSettings.Hue.DefaultWhite.UseTemperature)
            {
                using (SolidBrush brush = new SolidBrush(AppEnvironment.KelvinToColor(CurrentSettings.Hue.DefaultWhite.Temperature)))
                {
                    graphics.FillRectangle(brush, 0, 0, PercentPanel.Width, PercentPanel.Height);
                }
            }
        }

        /// <summary>
        /// Same copy-in, show, copy-back sequence as the default white editor, but for DefaultColor
        /// and its Color field, refreshing the bar labels on OK.
        /// </summary>
        private void OnEditDefaultColorClick(object sender, EventArgs e)
        {
            LightColorDialog dialog = new LightColorDialog(CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber);
            LightColorDialog.LightColorValues values = new LightColorDialog.LightColorValues();
            values.Color = CurrentSettings.Hue.DefaultColor.Color;
            values.UseTemperature = CurrentSettings.Hue.DefaultColor.UseTemperature;
            values.Temperature = CurrentSettings.Hue.DefaultColor.Temperature;
            values.On = CurrentSettings.Hue.DefaultColor.On;
            dialog.SetValues(values);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                LightColorDialog.LightColorValues result = dialog.GetValues();
                CurrentSettings.Hue.DefaultColor.Color = result.Color;
                CurrentSettings.Hue.DefaultColor.UseTemperature = result.UseTemperature;
                CurrentSettings.Hue.DefaultColor.Temperature = result.Temperature;
                CurrentSettings.Hue.DefaultColor.On = result.On;
                BeginInvoke(new MethodInvoker(RefreshBarLabels));
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Paints the Kelvin-derived color only when DefaultColor uses a temperature, sized from
        /// BarPanel.
        /// </summary>
        private void OnDefaultColorSwatchPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            if (CurrentSettings.Hue.DefaultColor.UseTemperature)
            {
                using (SolidBrush brush = new SolidBrush(AppEnvironment.KelvinToColor(CurrentSettings.Hue.DefaultColor.Temperature)))
                {
                    graphics.FillRectangle(brush, 0, 0, BarPanel.Width, BarPanel.Height);
                }
            }
        }

        /// <summary>
        /// Unlike the swatch above, this always paints DefaultColor.Color, whether or not a
        /// temperature is in use.
        /// </summary>
        private void OnPreviewSwatchPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            using (SolidBrush brush = new SolidBrush(CurrentSettings.Hue.DefaultColor.Color))
            {
                graphics.FillRectangle(brush, 0, 0, ChartPanel.Width, ChartPanel.Height);
            }
        }

        private void OnRefreshBridgesClick(object sender, EventArgs e)
        {
            RefreshBridges();
        }

        /// <summary>
        /// Only a FetchBridges result of exactly 1 takes the panel branch, which ends without
        /// touching the bridges list. Any other value hides the panel and tries to refill the list,
        /// falling back to DiscoverBridges when no entries came back.
        /// </summary>
        private void RefreshBridges()
        {
            // MethodInvoker takes no arguments, so this object carries the form and the entry list
            // to the methods queued with BeginInvoke later.
            BridgeRefreshState state = new BridgeRefreshState();
            state.Owner = this;
            state.Entries = null;
            int result = BridgeClient.FetchBridges(CurrentSettings.Hue.BridgeAddress, out state.Entries);
            if (result == 1)
            {
                BeginInvoke(new MethodInvoker(state.ShowPanel));
            }
            else
            {
                BeginInvoke(new MethodInvoker(state.HidePanel));
                // The discovery fallback runs only when FetchBridges left Entries null; a non-null
                // empty list skips it and then returns at the count check.
                if (state.Entries == null) BridgeClient.DiscoverBridges(out state.Entries, CurrentSettings.Hue.BridgeAddress);
                if (state.Entries == null) return;
                // A null or empty result returns before Clear, so the previous bridges list and
                // combo contents stay in place.
                if (state.Entries.Count < 1) return;
                // OnBridgeSelected reads bridges by the combo's SelectedIndex, so this list and
                // the combo items must stay in the same order.
                bridges.Clear();
                for (int i = 0; i < state.Entries.Count; i++)
                {
                    bridges.Add(state.Entries[i]);
                }
                BeginInvoke(new MethodInvoker(state.PopulateCombo));
            }
        }

        private void OnBridgeIpChanged(object sender, EventArgs e)
        {
            // IPAddress.TryParse sets the out value to null when parsing fails. While the user is
            // partway through typing, for example "192.168.", BridgeAddress is therefore null
            // until the text parses.
            IPAddress.TryParse(((TextBox)sender).Text, out CurrentSettings.Hue.BridgeAddress);
        }

        private void OnBridgeSelected(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            // SelectedIndex is -1 when nothing is selected; returning here avoids indexing bridges
            // with -1.
            if (index < 0) return;
            CurrentSettings.Hue.BridgeId = bridges[index].Id;
            CurrentSettings.Hue.BridgeName = bridges[index].Name;
            // BridgeNumber becomes the first run of digits in the bridge name: "Bridge 12 Hall"
            // gives "12", and "Hall 3A7" gives "3". A name without digits leaves the previous
            // BridgeNumber unchanged.
            Regex digits = new Regex("[0-9]+");
            Match match = digits.Match(CurrentSettings.Hue.BridgeName);
            if (match.Success)
            {
                CurrentSettings.Hue.BridgeNumber = match.Value;
            }
        }

        private void OnHueEnabledChanged(object sender, EventArgs e)
        {
            CurrentSettings.Hue.Enabled = ((CheckBox)sender).Checked;
        }

        private void OnSecureChanged(object sender, EventArgs e)
        {
            CurrentSettings.Hue.Secure = ((CheckBox)sender).Checked;
        }

        private void OnWhiteBrightnessChanged(object sender, EventArgs e)
        {
            ApplyDefaultWhite();
        }

        private void OnWhiteTemperatureChanged(object sender, EventArgs e)
        {
            ApplyDefaultWhite();
        }

        private void OnWhiteOnChanged(object sender, EventArgs e)
        {
            ApplyDefaultWhite();
        }

        /// <summary>
        /// Sends nothing unless auto-apply is checked. The xy point always comes from pure RGB
        /// white, so only brightness, on state and temperature vary with the DefaultWhite settings.
        /// </summary>
        private void ApplyDefaultWhite()
        {
            if (AutoApplyCheckBox.Checked)
            {
                LightStateUpdate update = new LightStateUpdate();
                update.HasBrightness = true;
                update.Brightness = AppEnvironment.Clamp(CurrentSettings.Hue.DefaultWhite.Brightness, 1, 100);
                update.HasXy = true;
                Rgb white = new Rgb();
                white.R = 255d;
                white.G = 255d;
                white.B = 255d;
                // ColorMine's Yxy stores luminance in Y1 and chromaticity in X and Y2, which is
                // why Y2, not Y1, feeds update.Y.
                Yxy yxy = white.To<Yxy>();
                update.X = AppEnvironment.Clamp(yxy.X, 0d, 1d);
                update.Y = AppEnvironment.Clamp(yxy.Y2, 0d, 1d);
                update.On = CurrentSettings.Hue.DefaultWhite.On;
                update.HasTemperature = CurrentSettings.Hue.DefaultWhite.UseTemperature;
                // Kelvin is turned into mireds as 1000000 divided by the temperature, for example
                // 4000 K gives 250 and 2000 K gives 500, then passed to Clamp with bounds 153 and
                // 500. The value is computed even when HasTemperature is false.
                update.Temperature = AppEnvironment.Clamp(1000000 / CurrentSettings.Hue.DefaultWhite.Temperature, 153, 500);
                BridgeClient.Send(new LightCommand(update, CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber));
            }
        }

        private void OnDefaultColorChanged(object sender, EventArgs e)
        {
            ApplyDefaultColor();
        }

        /// <summary>
        /// Same shape as ApplyDefaultWhite, except the xy point comes from DefaultColor.Color and
        /// brightness comes from that color's luminance instead of a stored brightness.
        /// </summary>
        private void ApplyDefaultColor()
        {
            if (AutoApplyCheckBox.Checked)
            {
                LightStateUpdate update = new LightStateUpdate();
                update.HasXy = true;
                Rgb rgb = new Rgb();
                rgb.R = CurrentSettings.Hue.DefaultColor.Color.R;
                rgb.G = CurrentSettings.Hue.DefaultColor.Color.G;
                rgb.B = CurrentSettings.Hue.DefaultColor.Color.B;
                Yxy yxy = rgb.To<Yxy>();
                update.X = AppEnvironment.Clamp(yxy.X, 0d, 1d);
                update.Y = AppEnvironment.Clamp(yxy.Y2, 0d, 1d);
                update.HasBrightness = true;
                // Brightness is taken from the converted luminance Y1, so darker colors give lower
                // values before Clamp applies the 1 to 100 bounds.
                update.Brightness = AppEnvironment.Clamp(yxy.Y1, 1d, 100d);
                update.On = CurrentSettings.Hue.DefaultColor.On;
                update.HasTemperature = CurrentSettings.Hue.DefaultColor.UseTemperature;
                update.Temperature = AppEnvironment.Clamp(1000000 / CurrentSettings.Hue.DefaultColor.Temperature, 153, 500);
                BridgeClient.Send(new LightCommand(update, CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber));
            }
        }

        /// <summary>
        /// Unlike the other Apply methods, this does not check AutoApplyCheckBox itself;
        /// OnBulbSwatchClick does that before calling it. The LightEntry supplies only the state
        /// values, while the command carries the form's bridge address, id and number.
        /// </summary>
        private void ApplyBulbColor(int row, int column)
        {
            LightEntry light = CurrentSettings.Hue.Lights[CurrentSettings.Hue.LightIndex(row, column)];
            LightStateUpdate update = new LightStateUpdate();
            update.HasXy = true;
            Rgb rgb = new Rgb();
            rgb.R = light.Color.R;
            rgb.G = light.Color.G;
            rgb.B = light.Color.B;
            Yxy yxy = rgb.To<Yxy>();
            update.X = AppEnvironment.Clamp(yxy.X, 0d, 1d);
            update.Y = AppEnvironment.Clamp(yxy.Y2, 0d, 1d);
            update.HasBrightness = true;
            update.Brightness = AppEnvironment.Clamp(yxy.Y1, 1d, 100d);
            update.On = light.On;
            update.HasTemperature = light.UseTemperature;
            update.Temperature = AppEnvironment.Clamp(1000000 / light.Temperature, 153, 500);
            BridgeClient.Send(new LightCommand(update, CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber));
        }

        private void OnBulbCheckChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            string tag = (string)box.Tag;
            // Tags hold the row in the first character and the column in the next two, so "312"
            // gives row 3, column 12 and "307" gives row 3, column 7. A tag shorter than three
            // characters or containing non-digits throws.
            int row = Convert.ToInt32(tag.Substring(0, 1));
            int column = Convert.ToInt32(tag.Substring(1, 2));
            CurrentSettings.Hue.Lights[CurrentSettings.Hue.LightIndex(row, column)].Enabled = box.Checked;
        }

        private void OnBulbCheckStateChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            string tag = (string)box.Tag;
            int row = Convert.ToInt32(tag.Substring(0, 1));
            int column = Convert.ToInt32(tag.Substring(1, 2));
            LightEntry light = CurrentSettings.Hue.Lights[CurrentSettings.Hue.LightIndex(row, column)];
            // In the Indeterminate state the light is only marked undefined and Enabled keeps its
            // previous value; box.Checked would read true here even though the state is not
            // Checked.
            if (box.CheckState == CheckState.Indeterminate)
            {
                light.Defined = false;
            }
            else
            {
                light.Enabled = box.Checked;
                light.Defined = true;
            }
        }

        private void OnWhiteCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Hue.DefaultWhite.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Same three-state rule as the per-bulb handler: Indeterminate clears Defined, and Checked
        /// or Unchecked writes Enabled and sets Defined.
        /// </summary>
        private void OnWhiteCheckStateChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            if (box.CheckState == CheckState.Indeterminate)
            {
                CurrentSettings.Hue.DefaultWhite.Defined = false;
            }
            else
            {
                CurrentSettings.Hue.DefaultWhite.Enabled = box.Checked;
                CurrentSettings.Hue.DefaultWhite.Defined = true;
            }
        }

        private void OnDefaultColorCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Hue.DefaultColor.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Three-state handling for DefaultColor, following the same rule as the white and bulb
        /// check boxes.
        /// </summary>
        private void OnDefaultColorCheckStateChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            if (box.CheckState == CheckState.Indeterminate)
            {
                CurrentSettings.Hue.DefaultColor.Defined = false;
            }
            else
            {
                CurrentSettings.Hue.DefaultColor.Enabled = box.Checked;
                CurrentSettings.Hue.DefaultColor.Defined = true;
            }
        }

        /// <summary>
        /// BulbEditState keeps the row, column and LightEntry so that RefreshCell, queued with
        /// BeginInvoke after OK, knows which cell to update.
        /// </summary>
        private void OnEditBulbClick(object sender, EventArgs e)
        {
            string tag = (string)((Button)sender).Tag;
            BulbEditState state = new BulbEditState();
            state.Owner = this;
            // The button's Tag uses the same row-digit, two-column-digit format as the check boxes
            // and swatch panels.
            state.Row = Convert.ToInt32(tag.Substring(0, 1));
            state.Column = Convert.ToInt32(tag.Substring(1, 2));
            state.Source = CurrentSettings.Hue.Lights[CurrentSettings.Hue.LightIndex(state.Row, state.Column)];
            LightColorDialog dialog = new LightColorDialog(CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber);
            LightColorDialog.LightColorValues values = new LightColorDialog.LightColorValues();
            values.Color = state.Source.Color;
            values.UseTemperature = state.Source.UseTemperature;
            values.Temperature = state.Source.Temperature;
            values.On = state.Source.On;
            dialog.SetValues(values);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                LightColorDialog.LightColorValues result = dialog.GetValues();
                state.Source.Color = result.Color;
                state.Source.UseTemperature = result.UseTemperature;
                state.Source.Temperature = result.Temperature;
                state.Source.On = result.On;
                BeginInvoke(new MethodInvoker(state.RefreshCell));
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Always fills with the light's stored color, using the size of the sender panel itself.
        /// </summary>
        private void OnBulbSwatchPaint(object sender, PaintEventArgs e)
        {
            Panel panel = (Panel)sender;
            string tag = (string)panel.Tag;
            int row = Convert.ToInt32(tag.Substring(0, 1));
            int column = Convert.ToInt32(tag.Substring(1, 2));
            LightEntry light = CurrentSettings.Hue.Lights[CurrentSettings.Hue.LightIndex(row, column)];
            Graphics graphics = e.Graphics;
            using (SolidBrush brush = new SolidBrush(light.Color))
            {
                graphics.FillRectangle(brush, 0, 0, panel.Width, panel.Height);
            }
        }

        /// <summary>
        /// Paints the Kelvin-derived color only when the light uses a temperature; otherwise the
        /// panel is left unpainted.
        /// </summary>
        private void OnBulbColorSwatchPaint(object sender, PaintEventArgs e)
        {
            Panel panel = (Panel)sender;
            string tag = (string)panel.Tag;
            int row = Convert.ToInt32(tag.Substring(0, 1));
            int column = Convert.ToInt32(tag.Substring(1, 2));
            LightEntry light = CurrentSettings.Hue.Lights[CurrentSettings.Hue.LightIndex(row, column)];
            Graphics graphics = e.Graphics;
            if (light.UseTemperature)
            {
                using (SolidBrush brush = new SolidBrush(AppEnvironment.KelvinToColor(light.Temperature)))
                {
                    graphics.FillRectangle(brush, 0, 0, panel.Width, panel.Height);
                }
            }
        }

        /// <summary>
        /// Clicking a bulb swatch sends that bulb's stored state to the bridge only while
        /// auto-apply is checked; otherwise the click does nothing.
        /// </summary>
        private void OnBulbSwatchClick(object sender, EventArgs e)
        {
            string tag = (string)((Panel)sender).Tag;
            int row = Convert.ToInt32(tag.Substring(0, 1));
            int column = Convert.ToInt32(tag.Substring(1, 2));
            if (AutoApplyCheckBox.Checked)
            {
                ApplyBulbColor(row, column);
            }
        }

        private void OnAmbienceBrightnessChanged(object sender, EventArgs e)
        {
            ApplyAmbience();
        }

        private void OnAmbienceTemperatureChanged(object sender, EventArgs e)
        {
            ApplyAmbience();
        }

        private void OnAmbienceOnChanged(object sender, EventArgs e)
        {
            ApplyAmbience();
        }

        /// <summary>
        /// Mirrors ApplyDefaultWhite using the Ambience settings: fixed white xy, stored
        /// brightness, and Kelvin turned into mireds.
        /// </summary>
        private void ApplyAmbience()
        {
            if (AutoApplyCheckBox.Checked)
            {
                LightStateUpdate update = new LightStateUpdate();
                update.HasBrightness = true;
                update.Brightness = AppEnvironment.Clamp(CurrentSettings.Hue.Ambience.Brightness, 1, 100);
                update.HasXy = true;
                Rgb white = new Rgb();
                white.R = 255d;
                white.G = 255d;
                white.B = 255d;
                Yxy yxy = white.To<Yxy>();
                update.X = AppEnvironment.Clamp(yxy.X, 0d, 1d);
                update.Y = AppEnvironment.Clamp(yxy.Y2, 0d, 1d);
                update.On = CurrentSettings.Hue.Ambience.On;
                update.HasTemperature = CurrentSettings.Hue.Ambience.UseTemperature;
                update.Temperature = AppEnvironment.Clamp(1000000 / CurrentSettings.Hue.Ambience.Temperature, 153, 500);
                BridgeClient.Send(new LightCommand(update, CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber));
            }
        }

        private void OnAmbienceCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Hue.Ambience.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Same three-state rule as the other check boxes, applied to Ambience.
        /// </summary>
        private void OnAmbienceCheckStateChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            if (box.CheckState == CheckState.Indeterminate)
            {
                CurrentSettings.Hue.Ambience.Defined = false;
            }
            else
            {
                CurrentSettings.Hue.Ambience.Enabled = box.Checked;
                CurrentSettings.Hue.Ambience.Defined = true;
            }
        }

        /// <summary>
        /// Fill size comes from SecondPanel, and nothing is drawn when Ambience does not use a
        /// temperature.
        /// </summary>
        private void OnAmbienceSwatchPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            if (CurrentSettings.Hue.Ambience.UseTemperature)
            {
                using (SolidBrush brush = new SolidBrush(AppEnvironment.KelvinToColor(CurrentSettings.Hue.Ambience.Temperature)))
                {
                    graphics.FillRectangle(brush, 0, 0, SecondPanel.Width, SecondPanel.Height);
                }
            }
        }

        /// <summary>
        /// Same edit sequence as the default white editor, writing Ambience on OK and refreshing
        /// the secondary labels afterwards.
        /// </summary>
        private void OnEditAmbienceClick(object sender, EventArgs e)
        {
            WhiteLightDialog dialog = new WhiteLightDialog(CurrentSettings.Hue.BridgeAddress, CurrentSettings.Hue.BridgeId, CurrentSettings.Hue.BridgeNumber);
            WhiteLightDialog.WhiteLightValues values = new WhiteLightDialog.WhiteLightValues();
            values.Brightness = CurrentSettings.Hue.Ambience.Brightness;
            values.UseTemperature = CurrentSettings.Hue.Ambience.UseTemperature;
            values.Temperature = CurrentSettings.Hue.Ambience.Temperature;
            values.On = CurrentSettings.Hue.Ambience.On;
            dialog.SetValues(values);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                WhiteLightDialog.WhiteLightValues result = dialog.GetValues();
                CurrentSettings.Hue.Ambience.Brightness = result.Brightness;
                CurrentSettings.Hue.Ambience.UseTemperature = result.UseTemperature;
                CurrentSettings.Hue.Ambience.Temperature = result.Temperature;
                CurrentSettings.Hue.Ambience.On = result.On;
                BeginInvoke(new MethodInvoker(RefreshSecondaryLabels));
            }
            dialog.Dispose();
        }

        private void OnLogEnabledChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.LogEnabled = ((CheckBox)sender).Checked;
        }

        private void OnOptionOneChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionOne = ((CheckBox)sender).Checked;
        }

        private void OnOptionTwoChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionTwo = ((CheckBox)sender).Checked;
        }

        private void OnOptionThreeChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionThree = ((CheckBox)sender).Checked;
        }

        private void OnOptionFourChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionFour = ((CheckBox)sender).Checked;
        }

        private void OnOptionFiveChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionFive = ((CheckBox)sender).Checked;
        }

        private void OnOptionSixChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionSix = ((CheckBox)sender).Checked;
        }

        private void OnOptionSevenChanged(object sender, EventArgs e)
        {
            CurrentSettings.General.OptionSeven = ((CheckBox)sender).Checked;
        }

        private void OnPollIntervalChanged(object sender, EventArgs e)
        {
            // Stores the combo's zero-based index plus one, so the first item gives 1 and the
            // fifth gives 5; with no selection (-1) the stored value is 0.
            CurrentSettings.General.PollInterval = ((ComboBox)sender).SelectedIndex + 1;
        }

        /// <summary>
        /// The components container is disposed only on the disposing path and only when it exists;
        /// base.Dispose runs in every case so the form's own handles are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
