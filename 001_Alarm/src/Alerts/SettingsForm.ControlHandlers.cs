/*
 * Event handlers for the options form that copy each control's value into CurrentSettings as soon
 * as the control changes, so the settings object is edited live rather than read back from the
 * controls at the end. Check boxes store Checked, combo boxes their SelectedIndex (some shifted by
 * one), up-down controls their Value, and text boxes their Text. Some values are converted on the
 * way in: minute and second pairs become a second count of at least 1, port text becomes an int,
 * and passwords become Base64. The OK button passes CurrentSettings to ActiveCallback
 * asynchronously; Cancel and a user close hide the form through HideAndReset instead of disposing
 * it.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.Drawing;

namespace Alerts
{
    /// <summary>
    /// オプション画面を扱うクラス。
    /// </summary>
    public partial class SettingsForm : Form
    {
        #region 基本設定

        /// <summary>
        /// Each check-box handler here writes Checked straight into one flag of
        /// CurrentSettings.Sound, so the stored flag follows every click; there is no separate
        /// apply step for these values before OK.
        /// </summary>
        private void OnVsAddIsToCdChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsAddIsToCdEnabled = ((CheckBox)sender).Checked;
        }

        private void OnVsAddTrainingChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsAddTrainingEnabled = ((CheckBox)sender).Checked;
        }

        private void OnVsCdSokujiChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsCdSokujiEnabled = ((CheckBox)sender).Checked;
        }

        private void OnVsNotifyAreaChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsNotifyAreaEnabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// SelectedIndex is stored unshifted, so the first item stores 0; with nothing selected the
        /// control reports -1 and that is what gets stored.
        /// </summary>
        private void OnVsNotifyAreaEsiChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsNotifyAreaEsi = ((ComboBox)sender).SelectedIndex;
        }

        private void OnVsModRenotifyChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsModRenotifyEnabled = ((CheckBox)sender).Checked;
        }

        private void OnVsModRenotifyEsiChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsModRenotifyEsi = ((ComboBox)sender).SelectedIndex;
        }

        private void OnVsModRenotifyChangedOnlyChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsModRenotifyChangedOnlyEnabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// NumericUpDown.Value is a decimal, and the int cast truncates toward zero, so a
        /// fractional value such as 2.9 would store 2; with zero decimal places the value is
        /// already whole.
        /// </summary>
        private void OnVsAnn1RepeatsChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsAnn1Repeats = (int)((NumericUpDown)sender).Value;
        }

        private void OnVsAnn2RequiredChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsAnn2Required = (int)((NumericUpDown)sender).Value;
        }

        /// <summary>
        /// The combo box's Tag picks the slot: tag "1" writes VsCdIntervals[1] and tag "2" writes
        /// VsCdIntervals[0]; any other tag writes nothing. Both the Tag and the item text must be
        /// strings.
        /// </summary>
        private void OnVsCdIntervalChanged(object sender, EventArgs e)
        {
            switch ((string)((ComboBox)sender).Tag)
            {
                case "1":
                    // The selected item's text must be an integer such as "30"; Convert.ToInt32
                    // throws on other text, and a null SelectedItem fails on the ToString call.
                    CurrentSettings.Sound.VsCdIntervals[1] = Convert.ToInt32(((ComboBox)sender).SelectedItem.ToString());
                    break;

                case "2":
                    CurrentSettings.Sound.VsCdIntervals[0] = Convert.ToInt32(((ComboBox)sender).SelectedItem.ToString());
                    break;
            }
        }

        private void OnVsEnabledToIsChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VsEnabledToIsEnabled = ((CheckBox)sender).Checked;
        }

        private void OnVsVolumeToIsChanged(object sender, EventArgs e)              // CB
        {
            CurrentSettings.Sound.VsVolumeToIsEnabled = ((CheckBox)sender).Checked;
        }

        #endregion

        #region タグ付きコントロール

        /// <summary>
        /// The control's Tag encodes two numbers in at least three characters: the first character
        /// is the group and the next two are the index, so the tag "212" gives group 2 and index
        /// 12.
        /// </summary>
        private void OnVoiceSlotCheckChanged(object sender, EventArgs e)
        {
            // Substring(0, 1) takes one digit only, so groups range from 0 to 9; a tag shorter
            // than three characters makes Substring throw ArgumentOutOfRangeException.
            int group = Convert.ToInt32(((string)((CheckBox)sender).Tag).Substring(0, 1));
            // Two digits allow indexes 0 to 99, and a leading zero is fine: "103" gives group 1,
            // index 3.
            int index = Convert.ToInt32(((string)((CheckBox)sender).Tag).Substring(1, 2));
            // The (group, index) pair and the new checked state go to SetEnabledToIs, which
            // decides which stored slot this check box enables.
            CurrentSettings.Sound.SetEnabledToIs(group, index, ((CheckBox)sender).Checked);
        }

        /// <summary>
        /// Shares the tag format with OnVoiceSlotCheckChanged: for a track bar tagged "305", group
        /// 3 and index 5 receive trackBar.Value through SetVolumeToIs.
        /// </summary>
        private void ApplyTrackBarTag(TrackBar trackBar)
        {
            int group = Convert.ToInt32(((string)trackBar.Tag).Substring(0, 1));
            int index = Convert.ToInt32(((string)trackBar.Tag).Substring(1, 2));
            CurrentSettings.Sound.SetVolumeToIs(group, index, trackBar.Value);
        }

        #endregion

        #region アラーム関連トラックバー

        /// <summary>
        /// Every numbered scroll handler follows the same two steps: show the value on its own
        /// label, then store it through the track bar's tag.
        /// </summary>
        private void OnFirstTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            // The label reads extraTrackBar1 by name rather than sender, so this handler must be
            // wired to that track bar or the label will show another control's value.
            extraValueLabel1.Text = extraTrackBar1.Value.ToString();
            // The settings slot comes from the sender's Tag, not from the handler's number, so
            // reordering tags changes which slot each bar writes.
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnSecondTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel2.Text = extraTrackBar2.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnThirdTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel3.Text = extraTrackBar3.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnFourthTrackBarScrolled(object sender, EventArgs e)               // TB
        {
            extraValueLabel4.Text = extraTrackBar4.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnFifthTrackBarScrolled(object sender, EventArgs e)               // TB
        {
            extraValueLabel5.Text = extraTrackBar5.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnSixthTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel6.Text = extraTrackBar6.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnSeventhTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel7.Text = extraTrackBar7.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnEighthTrackBarScrolled(object sender, EventArgs e)              // TB
        {
            extraValueLabel8.Text = extraTrackBar8.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnNinthTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel9.Text = extraTrackBar9.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTenthTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel10.Text = extraTrackBar10.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnEleventhTrackBarScrolled(object sender, EventArgs e)               // TB
        {
            extraValueLabel11.Text = extraTrackBar11.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwelfthTrackBarScrolled(object sender, EventArgs e)               // TB
        {
            extraValueLabel12.Text = extraTrackBar12.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnThirteenthTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel13.Text = extraTrackBar13.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnFourteenthTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel14.Text = extraTrackBar14.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnFifteenthTrackBarScrolled(object sender, EventArgs e)              // TB
        {
            extraValueLabel15.Text = extraTrackBar15.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnSixteenthTrackBarScrolled(object sender, EventArgs e)             // TB
        {
            extraValueLabel16.Text = extraTrackBar16.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnSeventeenthTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel17.Text = extraTrackBar17.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnEighteenthTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel18.Text = extraTrackBar18.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnNineteenthTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel19.Text = extraTrackBar19.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentiethTrackBarScrolled(object sender, EventArgs e)               // TB
        {
            extraValueLabel20.Text = extraTrackBar20.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentyFirstTrackBarScrolled(object sender, EventArgs e)               // TB
        {
            extraValueLabel21.Text = extraTrackBar21.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentySecondTrackBarScrolled(object sender, EventArgs e)             // TB
        {
            extraValueLabel22.Text = extraTrackBar22.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentyThirdTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel23.Text = extraTrackBar23.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentyFourthTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel24.Text = extraTrackBar24.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentyFifthTrackBarScrolled(object sender, EventArgs e)              // TB
        {
            extraValueLabel25.Text = extraTrackBar25.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentySixthTrackBarScrolled(object sender, EventArgs e)             // TB
        {
            extraValueLabel26.Text = extraTrackBar26.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentySeventhTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel27.Text = extraTrackBar27.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentyEighthTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel28.Text = extraTrackBar28.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnTwentyNinthTrackBarScrolled(object sender, EventArgs e)              // TB
        {
            extraValueLabel29.Text = extraTrackBar29.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnThirtiethTrackBarScrolled(object sender, EventArgs e)             // TB
        {
            extraValueLabel30.Text = extraTrackBar30.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnThirtyFirstTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel31.Text = extraTrackBar31.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnThirtySecondTrackBarScrolled(object sender, EventArgs e)                          // TB
        {
            extraValueLabel32.Text = extraTrackBar32.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        private void OnThirtyThirdTrackBarScrolled(object sender, EventArgs e)                // TB
        {
            extraValueLabel33.Text = extraTrackBar33.Value.ToString();
            ApplyTrackBarTag((TrackBar)sender);
        }

        /// <summary>
        /// Unlike the numbered bars, this one has no tag and sets a single overall volume value
        /// rather than a per-slot entry.
        /// </summary>
        private void OnVolumeTrackBarScrolled(object sender, EventArgs e)             // TB
        {
            voiceVolumeLabel.Text = voiceVolumeTrackBar.Value.ToString();
            // The label was updated from voiceVolumeTrackBar by name while the stored value comes
            // from sender, so both must be the same control.
            CurrentSettings.Sound.VsVolumeToIsAll = ((TrackBar)sender).Value;
        }

        #endregion

        #region 各種設定

        private void OnStartFromBeginningWesiChangesChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.StartFromBeginningWesiChangesEnabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Paints only an outline on the preview control; nothing in the settings affects what is
        /// drawn.
        /// </summary>
        private void OnPreviewPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The using block disposes the pen once the rectangle is drawn, so each paint creates
            // and frees its own pen.
            using (var p = new Pen(Color.Black, 1))
            {
                // A 1-pixel rectangle from (0, 0) with width 128 and height 72 runs to x = 128 and
                // y = 72, giving a 128 by 72 frame.
                g.DrawRectangle(p, 0, 0, 128, 72);
            }
        }

        /// <summary>
        /// Port text is stored only when it converts; any exception is swallowed, so empty text,
        /// letters or a number beyond the Int32 range leave the previous value in place.
        /// </summary>
        private void OnFirstPortTextChanged(object sender, EventArgs e)
        {
            try
            {
                // There is no range check here, so text such as "70000" or "-5" is stored as it
                // stands; the mail port handlers further down clamp, these do not.
                CurrentSettings.wl.bap = Convert.ToInt32(((TextBox)sender).Text);
            }
            catch (Exception)
            {
            }
        }

        private void OnSecondPortTextChanged(object sender, EventArgs e)
        {
            try
            {
                CurrentSettings.wl.baq = Convert.ToInt32(((TextBox)sender).Text);
            }
            catch (Exception)
            {
            }
        }

        private void OnEggCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wl.bar = ((CheckBox)sender).Checked;
        }

        private void OnEghCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wm.ctg = ((CheckBox)sender).Checked;
        }

        private void OnEgiCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wn.cal = ((CheckBox)sender).Checked;
        }

        private void OnEgjCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wo.cuf = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// The raw text is stored on every keystroke, so partial paths are saved as typed; only the
        /// browse button checks that a folder is writable.
        /// </summary>
        private void OnEgkTextChanged(object sender, EventArgs e)
        {
            CurrentSettings.wo.cug = ((TextBox)sender).Text;
        }

        private void OnEglCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wz.wc = ((CheckBox)sender).Checked;
        }

        private void OnEgmTextChanged(object sender, EventArgs e)
        {
            CurrentSettings.wz.wd = ((TextBox)sender).Text;
        }

        private void OnEgnCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wz.we = ((CheckBox)sender).Checked;
        }

        private void OnBrowseLogFolderClicked(object sender, EventArgs e)
        {
            // Seeding SelectedPath with the current setting makes the dialog open at the folder
            // already configured.
            logFolderDialog.SelectedPath = CurrentSettings.wo.cug;

            // The dialog is re-shown until the user either picks a folder that AppEnvironment.CanWriteFolder
            // accepts or cancels. Cancelling returns and leaves the text box and the setting
            // unchanged.
            while (true)
            {
                if (logFolderDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if (!AppEnvironment.CanWriteFolder(logFolderDialog.SelectedPath))
                {
                    MessageBox.Show("指定されたフォルダに書き込めません。別のフォルダを指定してください。\n\nフォルダ: " + logFolderDialog.SelectedPath, "緊急地震速報アラーム+ エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    continue;
                }

                break;
            }

            // Only the text box is written here; assigning Text raises the box's TextChanged
            // event, and any setting bound to that event is updated from there.
            logFolderTextBox.Text = logFolderDialog.SelectedPath;
            // Putting the caret at the end with no selection scrolls a long path so its last
            // folder is visible.
            logFolderTextBox.Select(logFolderTextBox.Text.Length, 0);
        }

        private void OnEgpCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wp.but = ((CheckBox)sender).Checked;
        }

        private void OnEgqCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wp.buu = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// The stored duration is in seconds: 2 minutes and 5 seconds give 2 × 60 + 5 = 125. The
        /// same handler can serve both up-down controls because it reads both by name instead of
        /// using sender.
        /// </summary>
        private void OnEgrDurationChanged(object sender, EventArgs e)
        {
            CurrentSettings.wp.buv = (int)(minutesUpDown1.Value * 60 + secondsUpDown1.Value);
            // A zero total, from 0 minutes and 0 seconds, is raised to 1, so the stored duration
            // is never below one second.
            if (CurrentSettings.wp.buv < 1) CurrentSettings.wp.buv = 1;
        }

        private void OnEgsCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cim = ((CheckBox)sender).Checked;
        }

        private void OnEgtCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wp.buw = ((CheckBox)sender).Checked;
        }

        private void OnEguDurationChanged(object sender, EventArgs e)
        {
            CurrentSettings.wp.bux = (int)(minutesUpDown2.Value * 60 + secondsUpDown2.Value);
            if (CurrentSettings.wp.bux < 1) CurrentSettings.wp.bux = 1;
        }

        private void OnEgvCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.ciw = ((CheckBox)sender).Checked;
        }

        private void OnEgwCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cix = ((CheckBox)sender).Checked;
        }

        private void OnEgxDurationChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.ciy = (int)(minutesUpDown5.Value * 60 + secondsUpDown5.Value);
            if (CurrentSettings.wr.ciy < 1) CurrentSettings.wr.ciy = 1;
        }
        #endregion

        /// <summary>
        /// 配信サーバ使用にチェックが入れられた時に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFeedAEnabledChanged(object sender, EventArgs e)
        {
            // The feed A handlers from here write into CurrentSettings.wx, and the feed B handlers
            // further down mirror them field for field in CurrentSettings.wy.
            CurrentSettings.wx.cou = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// プロトコル切り替え選択項目にて選択項目が変更された場合に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFeedAMethodChanged(object sender, EventArgs e)
        {
            // The protocol choice is stored as the raw SelectedIndex, so the order of the combo
            // box items fixes the meaning of each stored number.
            CurrentSettings.wx.cov = ((ComboBox)sender).SelectedIndex;
        }

        private void OnFeedAAddressChanged(object sender, EventArgs e)
        {
            // IPAddress.TryParse assigns its out argument on every call and sets it to null when
            // the text does not parse, so while an address is only partly typed the stored address
            // is null; the result flag is ignored.
            IPAddress.TryParse(((TextBox)sender).Text, out CurrentSettings.wx.cow);
        }

        private void OnFeedAPortChanged(object sender, EventArgs e)
        {
            // int.TryParse writes 0 into the field when the text does not parse, so clearing the
            // box or typing letters stores port 0 rather than keeping the old value.
            int.TryParse(((TextBox)sender).Text, out CurrentSettings.wx.cox);
        }

        private void OnFeedAOptionValueChanged(object sender, EventArgs e)
        {
            // Reads feedAOptionUpDown by name, not sender, and truncates its decimal Value to int.
            CurrentSettings.wx.coy = (int)feedAOptionUpDown.Value;
        }

        private void OnFeedAIntensityChanged(object sender, EventArgs e)
        {
            // The first item stores -1, the second 0, and so on; with nothing selected the result
            // is -2.
            CurrentSettings.wx.coz = ((ComboBox)sender).SelectedIndex - 1;
        }

        private void OnEheCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cin = ((CheckBox)sender).Checked;
        }

        private void OnEhfDurationChanged(object sender, EventArgs e)
        {
            // Same conversion as the other duration handlers: 1 minute and 30 seconds store 90,
            // and a total below 1 becomes 1.
            CurrentSettings.wr.cio = (int)(minutesUpDown6.Value * 60 + secondsUpDown6.Value);
            if (CurrentSettings.wr.cio < 1) CurrentSettings.wr.cio = 1;
        }

        private void OnEhgCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cip = ((CheckBox)sender).Checked;
        }

        private void OnEhhDurationChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.ciq = (int)(minutesUpDown7.Value * 60 + secondsUpDown7.Value);
            if (CurrentSettings.wr.ciq < 1) CurrentSettings.wr.ciq = 1;
        }

        private void OnEhiCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cir = ((CheckBox)sender).Checked;
        }

        private void OnEhjDurationChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cis = (int)(minutesUpDown8.Value * 60 + secondsUpDown8.Value);
            if (CurrentSettings.wr.cis < 1) CurrentSettings.wr.cis = 1;
        }

        /// <summary>
        /// 時間制限使用選択ボタンの状態変更時に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSleepmodeChanged(object sender, EventArgs e)
        {
            // Stores only the on/off state of the time limit; the limit's bounds are written by
            // OnSleepmodeDurationChanged.
            CurrentSettings.Sound.SleepmodeEnabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// 時間制限動作指定ドロップダウンのインデックスが変更された時に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSleepmodeBorderChanged(object sender, EventArgs e)
        {
            // Shifted down by one like the other intensity selectors, so item 0 stores -1.
            CurrentSettings.Sound.SleepmodeBorderIs = ((ComboBox)sender).SelectedIndex - 1;
        }

        private void OnSleepmodeDurationChanged(object sender, EventArgs e)
        {
            // Each tag selects one slot in SleepmodeDurations: "sh" goes to 0, "sm" to 1, "eh" to 2 and "em" to
            // 3. An unknown tag writes nothing.
            switch ((string)((NumericUpDown)sender).Tag)
            {
                case "sh":
                    // Each slot gets the control's decimal Value truncated to int; no range is
                    // enforced here beyond the control's own Minimum and Maximum.
                    CurrentSettings.Sound.SleepmodeDurations[0] = (int)((NumericUpDown)sender).Value;
                    break;

                case "sm":
                    CurrentSettings.Sound.SleepmodeDurations[1] = (int)((NumericUpDown)sender).Value;
                    break;

                case "eh":
                    CurrentSettings.Sound.SleepmodeDurations[2] = (int)((NumericUpDown)sender).Value;
                    break;

                case "em":
                    CurrentSettings.Sound.SleepmodeDurations[3] = (int)((NumericUpDown)sender).Value;
                    break;
            }
        }

        private void OnFeedBEnabledChanged(object sender, EventArgs e)
        {
            // Feed B's handlers mirror feed A's, with the same shifts and parse behaviour, but
            // store into CurrentSettings.wy.
            CurrentSettings.wy.etx = ((CheckBox)sender).Checked;
        }

        private void OnFeedBMethodChanged(object sender, EventArgs e)
        {
            CurrentSettings.wy.ety = ((ComboBox)sender).SelectedIndex;
        }

        private void OnFeedBAddressChanged(object sender, EventArgs e)
        {
            // As with feed A, a text that does not parse sets the stored address to null.
            IPAddress.TryParse(((TextBox)sender).Text, out CurrentSettings.wy.etz);
        }

        private void OnFeedBPortChanged(object sender, EventArgs e)
        {
            // As with feed A, a text that does not parse stores port 0.
            int.TryParse(((TextBox)sender).Text, out CurrentSettings.wy.eua);
        }

        private void OnFeedBOptionValueChanged(object sender, EventArgs e)
        {
            CurrentSettings.wy.eub = (int)feedBOptionUpDown.Value;
        }

        private void OnFeedBIntensityChanged(object sender, EventArgs e)
        {
            // Item 0 stores -1, matching the feed A intensity handler.
            CurrentSettings.wy.euc = ((ComboBox)sender).SelectedIndex - 1;
        }

        #region 画面操作

        /// <summary>
        /// キャンセルボタンをクリックした時に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            // No settings are written back here; whatever HideAndReset does is the whole effect of
            // Cancel.
            HideAndReset();
        }

        /// <summary>
        /// 決定ボタンをクリックした時に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOkClicked(object sender, EventArgs e)
        {
            // Hiding first makes the form vanish before the callback is queued.
            Visible = false;
            // BeginInvoke queues ActiveCallback with CurrentSettings and returns without waiting;
            // FinishApply receives the IAsyncResult when the callback completes, so the apply work
            // can still be running after this handler returns.
            ActiveCallback.BeginInvoke(CurrentSettings, FinishApply, null);
            // HideAndReset runs right after the callback is queued, not after it finishes, so the
            // callback and the reset may overlap.
            HideAndReset();
        }

        /// <summary>
        /// オプション画面からの操作（キャンセル、Ｘボタン含む）によって
        /// 閉じられる直前に呼び出し。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user through the form, such as the X button, is
            // intercepted; all other reasons fall through the switch and the form closes normally.
            CloseReason reason = e.CloseReason;

            switch (reason)
            {

                case CloseReason.UserClosing:
                    // Cancelling the close keeps the form object alive so it can be shown again;
                    // hiding it through HideAndReset makes the X button behave like Cancel.
                    e.Cancel = true;
                    HideAndReset();
                    break;
            }
        }

        #endregion

        #region 配信・接続設定

        private void OnMailEnabledChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwf = ((CheckBox)sender).Checked;
        }

        private void OnMailFromChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwg = ((TextBox)sender).Text;
        }

        private void OnMailToChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwh = ((TextBox)sender).Text;
        }

        private void OnMailBccChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwi = ((TextBox)sender).Text;
        }

        private void OnMailSubjectChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwj = ((TextBox)sender).Text;
        }

        private void OnMailBodyChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwk = ((TextBox)sender).Text;
        }

        private void OnPopUserChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwl = ((TextBox)sender).Text;
        }

        /// <summary>
        /// The password box's text is stored as Base64 of its UTF-8 bytes through EncodeBase64Utf8;
        /// "ab" is stored as "YWI=".
        /// </summary>
        private void OnPopPasswordChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwm = EncodeBase64Utf8(((TextBox)sender).Text);
        }

        private void OnPopServerChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwn = ((TextBox)sender).Text;
        }

        /// <summary>
        /// ポート番号変更時に呼び出し。
        /// </summary>
        /// <param name="sender">呼び出し元。</param>
        /// <param name="e">イベントデータ。</param>
        private void OnPopPortChanged(object sender, EventArgs e)
        {
            // Starting from the stored port means text that does not convert keeps the previous
            // value, because the exception is swallowed and port is never reassigned.
            int port = CurrentSettings.Mail.bwo;

            try
            {
                port = Convert.ToInt32(((TextBox)sender).Text);
            }
            catch (Exception)
            {
            }

            // A number that converts but lies outside 0 to 65535 resets the port to 110: "70000"
            // stores 110, and so does "-1".
            if (port < 0 || port > 65535)
            {
                port = 110;
            }

            // The value is written back even when unchanged, so the field always ends up within 0
            // to 65535 after this handler runs, provided it started in that range.
            CurrentSettings.Mail.bwo = port;
        }

        private void OnPopSecurityChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwp = ((ComboBox)sender).SelectedIndex;
        }

        private void OnPopBeforeSmtpChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwq = ((CheckBox)sender).Checked;
        }

        private void OnUsePop3Changed(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwr = ((CheckBox)sender).Checked;
        }

        private void OnSmtpUserChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bws = ((TextBox)sender).Text;
        }

        private void OnSmtpPasswordChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwt = EncodeBase64Utf8(((TextBox)sender).Text);
        }

        private void OnSmtpServerChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwu = ((TextBox)sender).Text;
        }

        /// <summary>
        /// ポート番号変更時に呼び出し。
        /// </summary>
        /// <param name="sender">呼び出し元。</param>
        /// <param name="e">イベントデータ。</param>
        private void OnSmtpPortChanged(object sender, EventArgs e)
        {
            // Same pattern as the POP port: unconvertible text keeps the stored SMTP port.
            int port = CurrentSettings.Mail.bwv;

            try
            {
                port = Convert.ToInt32(((TextBox)sender).Text);
            }
            catch (Exception)
            {
            }

            // Out-of-range numbers fall back to 25 instead of 110; "99999" stores 25.
            if (port < 0 || port > 65535)
            {
                port = 25;
            }

            CurrentSettings.Mail.bwv = port;
        }

        private void OnSmtpSecurityChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bww = ((ComboBox)sender).SelectedIndex;
        }

        private void OnSmtpAuthChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwx = ((CheckBox)sender).Checked;
        }

        private void OnEipCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwy = ((CheckBox)sender).Checked;
        }

        private void OnEiqCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bwz = ((CheckBox)sender).Checked;
        }

        private void OnEirCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bxb = ((CheckBox)sender).Checked;
        }

        private void OnMailIntensityCheckChanged(object sender, EventArgs e)
        {
            // The Tag must be a string holding an integer, which is used directly as an array
            // index; a tag outside the bounds of bxa throws IndexOutOfRangeException.
            int index = Convert.ToInt32((string)((CheckBox)sender).Tag);
            CurrentSettings.Mail.bxa[index] = ((CheckBox)sender).Checked;
        }

        private void OnMailIntensityTextChanged(object sender, EventArgs e)
        {
            // Uses the same Tag-as-index scheme as the check boxes, so a check box and a text box
            // with equal tags refer to the same position in bxa and bxc.
            int index = Convert.ToInt32((string)((TextBox)sender).Tag);
            CurrentSettings.Mail.bxc[index] = ((TextBox)sender).Text;
        }

        /// <summary>
        /// 設定を反映させるボタンがクリックされた時に呼び出し。
        /// </summary>
        /// <param name="sender">呼び出し元。</param>
        /// <param name="e">イベントデータ。</param>
        private void OnTestMailClicked(object sender, EventArgs e)
        {
            // Disabling the button before the send blocks a second click while the send runs.
            testMailButton.Enabled = false;
            // The send runs synchronously on the UI thread with a sample EewInfo built from 1 and
            // an empty EarthquakeReport, so the form does not respond until Invoke returns.
            testMailSender.Invoke(CurrentSettings.Mail, new EewInfo(1, new EarthquakeReport()));
            testMailButton.Enabled = true;
        }

        /// <summary>
        /// 文字列をBase64文字列へ変換する。
        /// </summary>
        /// <param name="text">変換前文字列。</param>
        /// <returns>Base64文字列。</returns>
        private string EncodeBase64Utf8(string text)
        {
            // Code page 65001 is UTF-8, so each character becomes its UTF-8 bytes before Base64
            // encoding; an empty string gives an empty result.
            return Convert.ToBase64String(Encoding.GetEncoding(65001).GetBytes(text));
        }

        /// <summary>
        /// Base64文字列を文字列へ変換する。
        /// </summary>
        /// <param name="text">変換前文字列。</param>
        /// <returns>文字列。</returns>
        private string DecodeBase64Utf8(string text)
        {
            // Reverses EncodeBase64Utf8; text that is not valid Base64 makes FromBase64String
            // throw FormatException.
            return Encoding.GetEncoding(65001).GetString(Convert.FromBase64String(text));
        }

        #endregion

        #region 再生設定

        private void OnEixCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wl.ban = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// The eight OnSetMode handlers each store a fixed number from 0 to 7 in bao, so the mode
        /// is the number of the handler that ran last.
        /// </summary>
        private void OnSetModeZero(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 0;
        }

        private void OnSetModeOne(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 1;
        }

        private void OnSetModeTwo(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 2;
        }

        private void OnSetModeThree(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 3;
        }

        private void OnSetModeFour(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 4;
        }

        private void OnSetModeFive(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 5;
        }

        private void OnSetModeSix(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 6;
        }

        private void OnSetModeSeven(object sender, EventArgs e)
        {
            CurrentSettings.wl.bao = 7;
        }

        #endregion

        #region 出力設定

        private void OnEjgCheckChanged(object sender, EventArgs e)
        {
            // Stores the check state directly; the matching index selector below writes cca in the
            // same settings group.
            CurrentSettings.ws.cbz = ((CheckBox)sender).Checked;
        }

        private void OnEjhIndexChanged(object sender, EventArgs e)
        {
            CurrentSettings.ws.cca = ((ComboBox)sender).SelectedIndex;
        }

        #endregion

        #region 配信サーバ設定

        private void OnFeedAOptionChanged(object sender, EventArgs e)
        {
            // Feed A's option flag is stored in wx, and feed B's counterpart below stores into wy.
            CurrentSettings.wx.cpa = ((CheckBox)sender).Checked;

        }

        private void OnFeedBOptionChanged(object sender, EventArgs e)
        {
            CurrentSettings.wy.eud = ((CheckBox)sender).Checked;
        }

        #endregion

        #region 通知設定

        private void OnEjkFlagChanged(object sender, EventArgs e)
        {
            // Sets or clears one bit and leaves the others alone: if exe holds First | Third,
            // checking adds Sixth, and unchecking later removes only Sixth.
            if (((CheckBox)sender).Checked) CurrentSettings.wt.exe |= AlertFlags.Sixth;
            else CurrentSettings.wt.exe &= ~AlertFlags.Sixth;
        }

        private void OnEjlFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wt.exe |= AlertFlags.Fifth;
            else CurrentSettings.wt.exe &= ~AlertFlags.Fifth;
        }

        private void OnEjmFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wt.exe |= AlertFlags.Fourth;
            else CurrentSettings.wt.exe &= ~AlertFlags.Fourth;
        }

        private void OnEjnFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wt.exe |= AlertFlags.Third;
            else CurrentSettings.wt.exe &= ~AlertFlags.Third;
        }

        private void OnEjoFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wt.exe |= AlertFlags.Second;
            else CurrentSettings.wt.exe &= ~AlertFlags.Second;
        }

        private void OnEjpFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wt.exe |= AlertFlags.First;
            else CurrentSettings.wt.exe &= ~AlertFlags.First;
        }

        private void OnEjqCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wt.exf = ((CheckBox)sender).Checked;
        }

        private void OnEjrValueChanged(object sender, EventArgs e)
        {
            // The up-down's decimal Value is truncated to int before it is stored.
            CurrentSettings.wt.exd = (int)((NumericUpDown)sender).Value;
        }

        private void OnEjsCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wt.exb = ((CheckBox)sender).Checked;
        }

        private void OnNotificationAfterSoundStoppedChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.NotificationAfterSoundStoppedEnabled = ((CheckBox)sender).Checked;
        }

        private void OnIgnoreAnn2RequirementChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.IgnoreAnn2RequirementEnabled = ((CheckBox)sender).Checked;
        }

        private void OnNotNotifyMagnitude1CheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.NotNotifyMagnitude1Enabled = ((CheckBox)sender).Checked;
        }

        private void OnBeepOnlyFirstTimeCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.BeepOnlyFirstTimeEnabled = ((CheckBox)sender).Checked;
        }

        private void OnNotificationWaitsCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.NotificationWaitsEnabled = ((CheckBox)sender).Checked;
        }

        private void OnNotificationBeforeSoundStoppedWaitsCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.NotificationBeforeSoundStoppedWaitsEnabled = ((CheckBox)sender).Checked;
        }

        private void OnNotificationAfterSoundStoppedWaitsCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.NotificationAfterSoundStoppedWaitsEnabled = ((CheckBox)sender).Checked;
        }

        private void OnCancelNotificationWaitsCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.CancelNotificationWaitsEnabled = ((CheckBox)sender).Checked;
        }

        private void OnReNotifyFinalReportCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.ReNotifyFinalReportEnabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// SelectedIndex is shifted up by one, so the first item stores 1 and the third stores 3.
        /// </summary>
        private void OnAnn2AreaNotificationModeIndexChanged(object sender, EventArgs e)
        {
            // Shown as the stored value minus one.
            CurrentSettings.Sound.Ann2AreaNotificationMode = ((ComboBox)sender).SelectedIndex + 1;
        }

        private void OnCdNotificationAfterSoundStoppedSendCmdToHueCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.CdNotificationAfterSoundStoppedSendCmdToHue = ((CheckBox)sender).Checked;
        }

        private void OnEjvCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wl.bas = ((CheckBox)sender).Checked;
        }

        private void OnEjwCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wl.bat = ((CheckBox)sender).Checked;
        }

        private void OnEjxCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wj.bcf = ((CheckBox)sender).Checked;
        }

        private void OnEjyFlagChanged(object sender, EventArgs e)
        {
            // Same set or clear pattern as the alert flags above, applied to the NotifyFlags value
            // in wj.bcg.
            if (((CheckBox)sender).Checked) CurrentSettings.wj.bcg |= NotifyFlags.First;
            else CurrentSettings.wj.bcg &= ~NotifyFlags.First;
        }

        private void OnEjzFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wj.bcg |= NotifyFlags.Second;
            else CurrentSettings.wj.bcg &= ~NotifyFlags.Second;
        }

        private void OnEkaFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wj.bcg |= NotifyFlags.Third;
            else CurrentSettings.wj.bcg &= ~NotifyFlags.Third;
        }

        private void OnEkbFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wj.bcg |= NotifyFlags.Fourth;
            else CurrentSettings.wj.bcg &= ~NotifyFlags.Fourth;
        }

        private void OnEkcFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wj.bcg |= NotifyFlags.Fifth;
            else CurrentSettings.wj.bcg &= ~NotifyFlags.Fifth;
        }

        private void OnEkdFlagChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked) CurrentSettings.wj.bcg |= NotifyFlags.Sixth;
            else CurrentSettings.wj.bcg &= ~NotifyFlags.Sixth;
        }

        private void OnTurnOffDisplayChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.TurnOffDisplayEnabled = ((CheckBox)sender).Checked;
        }

        private void OnNotifyAtLeastOneTimeChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.NotifyAtLeastOneTimeEnabled = ((CheckBox)sender).Checked;
        }

        private void OnStartFromBeginningWesiGoesUpChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.StartFromBeginningWesiGoesUpEnabled = ((CheckBox)sender).Checked;
        }

        private void OnEkhCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wt.exg = ((CheckBox)sender).Checked;
        }

        private void OnEkiCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bxg = ((CheckBox)sender).Checked;
        }

        private void OnEkjValueChanged(object sender, EventArgs e)
        {
            CurrentSettings.Mail.bxh = (int)((NumericUpDown)sender).Value;
        }

        private void OnEkkCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wu.cch = ((CheckBox)sender).Checked;
        }

        private void OnEklTextChanged(object sender, EventArgs e)
        {
            CurrentSettings.wu.cci = ((TextBox)sender).Text;
        }

        private void OnEkmIndexChanged(object sender, EventArgs e)
        {
            // Item 0 stores -1; the neighbouring OnEknIndexChanged stores its index unshifted.
            CurrentSettings.wu.ccj = ((ComboBox)sender).SelectedIndex - 1;
        }

        private void OnEknIndexChanged(object sender, EventArgs e)
        {
            CurrentSettings.wu.cck = ((ComboBox)sender).SelectedIndex;
        }

        private void OnBrowseOutputFolderClicked(object sender, EventArgs e)
        {
            // Works like the log-folder browser: it opens at the current output path and repeats
            // until the chosen folder passes AppEnvironment.CanWriteFolder or the user cancels.
            outputFolderDialog.SelectedPath = CurrentSettings.wu.cci;

            while (true)
            {
                if (outputFolderDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if (!AppEnvironment.CanWriteFolder(outputFolderDialog.SelectedPath))
                {
                    MessageBox.Show("指定されたフォルダに書き込めません。別のフォルダを指定してください。\n\nフォルダ: " + outputFolderDialog.SelectedPath, "緊急地震速報アラーム+ エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    continue;
                }

                break;
            }

            // Only the text box is updated here; assigning Text raises its TextChanged event.
            outputFolderTextBox.Text = outputFolderDialog.SelectedPath;
            outputFolderTextBox.Select(outputFolderTextBox.Text.Length, 0);
        }

        private void OnVolumeAfterSoundStoppedChanged(object sender, EventArgs e)
        {
            CurrentSettings.Sound.VolumeAfterSoundStopped = (int)((NumericUpDown)sender).Value;
        }

        private void OnEkqCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wq.cht = ((CheckBox)sender).Checked;
        }

        private void OnEkrCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wq.chu = ((CheckBox)sender).Checked;
        }

        private void OnEksDurationChanged(object sender, EventArgs e)
        {
            // Converts minutes and seconds into seconds with a floor of 1; 0 minutes and 45
            // seconds store 45.
            CurrentSettings.wq.chv = (int)(minutesUpDown3.Value * 60 + secondsUpDown3.Value);
            if (CurrentSettings.wq.chv < 1) CurrentSettings.wq.chv = 1;
        }

        private void OnEktCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.cit = ((CheckBox)sender).Checked;
        }

        private void OnEkuCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wq.chw = ((CheckBox)sender).Checked;
        }

        private void OnEkvDurationChanged(object sender, EventArgs e)
        {
            // Same conversion and floor as the other duration handlers, reading minutesUpDown4 and
            // secondsUpDown4 by name.
            CurrentSettings.wq.chx = (int)(minutesUpDown4.Value * 60 + secondsUpDown4.Value);
            if (CurrentSettings.wq.chx < 1) CurrentSettings.wq.chx = 1;
        }

        private void OnEkwCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.ciu = ((CheckBox)sender).Checked;
        }

        private void OnEkxDurationChanged(object sender, EventArgs e)
        {
            CurrentSettings.wr.civ = (int)(minutesUpDown9.Value * 60 + secondsUpDown9.Value);
            if (CurrentSettings.wr.civ < 1) CurrentSettings.wr.civ = 1;
        }

        private void OnEkyCheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.wi.cea = ((CheckBox)sender).Checked;
        }

        private void OnEkzIndexChanged(object sender, EventArgs e)
        {
            // Item 0 stores -1, in line with the other intensity selectors that subtract one.
            CurrentSettings.wi.ceb = ((ComboBox)sender).SelectedIndex - 1;
        }

        private void OnElaDoubleChanged(object sender, EventArgs e)
        {
            // The item text is parsed with the format provider AppEnvironment.InvariantCulture, so the decimal
            // separator does not depend on the user's locale. Text that does not parse throws.
            CurrentSettings.wi.cec = Convert.ToDouble((string)((ComboBox)sender).SelectedItem, AppEnvironment.InvariantCulture);
        }

        #endregion
    }
}
