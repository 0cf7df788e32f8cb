/*
 * Presents a tabbed settings dialog that loads each preference from AlarmRegistry into its
 * controls, lets the user edit them, and writes them back. Construction builds the controls, sets
 * TopMost from the stored always-on-top flag, then Populate copies the stored values in and runs
 * the Toggle_ helpers so dependent fields are enabled or greyed to match their controlling check
 * boxes. While the dialog is open, check box events call the same helpers. Save runs SaveSettings,
 * which writes the flags, validates the combo boxes and numeric text boxes in turn, and calls
 * AlarmRegistry.Save only if every check passes; on failure it reloads AlarmRegistry and keeps the
 * dialog open. Closing the form by any route disposes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alarm.Core;

namespace Alarm
{
    public class Options : Form
    {
        private IContainer components;
        private Button saveButton;
        private Button cancelButton;
        private TextBox snoozeTimeTextBox;
        private Label snoozeTimeLabel;
        private CheckBox allowSnoozeCheckBox;
        private CheckBox allowInfiniteAutoSnoozeCheckBox;
        private Label maxAutoSnoozeLabel;
        private TextBox maxAutoSnoozesTextBox;
        private CheckBox allowAutoSnoozeCheckBox;
        private Label beepFrequencyLabel;
        private CheckBox changeBeepFrequencyCheckBox;
        private CheckBox restoreLastTimeCheckBox;
        private CheckBox startWithWindowsCheckBox;
        private TextBox beepsPerMinuteTextBox;
        private Label opacityLabel;
        private CheckBox changeOpacityCheckBox;
        private TextBox opacityTextBox;
        private Button setDefaultsButton;
        private LinkLabel suggestLinkLabel;
        private CheckBox minimizeToTrayCheckBox;
        private CheckBox checkForUpdatesCheckBox;
        private CheckBox configureWindowsUpdateCheckBox;
        private Label label1;
        private Label label2;
        private CheckBox morningReminderCheckBox;
        private CheckBox minuteCheckBox;
        private CheckBox resetAutoSnoozeCheckBox;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private ComboBox updateComboBox;
        private TabPage tabPage2;
        private CheckBox fadeMusicCheckBox;
        private CheckBox randomizeCheckBox;
        private CheckBox newSongEveryTimeCheckBox;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private ComboBox faderComboBox;
        private CheckBox alwaysOnTopCheckBox;
        private CheckBox useBeepCheckBox;
        /// <summary>
        /// Populate makes this visible only for restricted users, and enlarges the window at the
        /// same time.
        /// </summary>
        private Label permissionsWarningLabel;

        /// <summary>
        /// Static, so the flag set by the command-line constructor is shared by every Options
        /// instance and outlives the form that set it.
        /// </summary>
        static bool startedFromCmd = false;

        /// <summary>
        /// The component container is disposed only on an explicit dispose, not on the finalizer
        /// path; Form then releases its controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, applies localized text and layout from the form's resource file by
        /// control name, and wires the check box and button events to the handlers below. Combo box
        /// items are read from resources in a fixed order, and the stored indices refer to that
        /// order: updateComboBox gets four items (indices 0-3) and faderComboBox gets seven (0-6).
        /// Layout is suspended while controls are added and resumed at the end, so the form lays
        /// out once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Options));
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.minimizeToTrayCheckBox = new System.Windows.Forms.CheckBox();
            this.opacityTextBox = new System.Windows.Forms.TextBox();
            this.opacityLabel = new System.Windows.Forms.Label();
            this.changeOpacityCheckBox = new System.Windows.Forms.CheckBox();
            this.checkForUpdatesCheckBox = new System.Windows.Forms.CheckBox();
            this.restoreLastTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.startWithWindowsCheckBox = new System.Windows.Forms.CheckBox();
            this.resetAutoSnoozeCheckBox = new System.Windows.Forms.CheckBox();
            this.allowInfiniteAutoSnoozeCheckBox = new System.Windows.Forms.CheckBox();
            this.maxAutoSnoozeLabel = new System.Windows.Forms.Label();
            this.maxAutoSnoozesTextBox = new System.Windows.Forms.TextBox();
            this.allowAutoSnoozeCheckBox = new System.Windows.Forms.CheckBox();
            this.allowSnoozeCheckBox = new System.Windows.Forms.CheckBox();
            this.snoozeTimeLabel = new System.Windows.Forms.Label();
            this.snoozeTimeTextBox = new System.Windows.Forms.TextBox();
            this.minuteCheckBox = new System.Windows.Forms.CheckBox();
            this.morningReminderCheckBox = new System.Windows.Forms.CheckBox();
            this.configureWindowsUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.beepsPerMinuteTextBox = new System.Windows.Forms.TextBox();
            this.beepFrequencyLabel = new System.Windows.Forms.Label();
            this.changeBeepFrequencyCheckBox = new System.Windows.Forms.CheckBox();
            this.setDefaultsButton = new System.Windows.Forms.Button();
            this.suggestLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.useBeepCheckBox = new System.Windows.Forms.CheckBox();
            this.faderComboBox = new System.Windows.Forms.ComboBox();
            this.fadeMusicCheckBox = new System.Windows.Forms.CheckBox();
            this.randomizeCheckBox = new System.Windows.Forms.CheckBox();
            this.newSongEveryTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.updateComboBox = new System.Windows.Forms.ComboBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.alwaysOnTopCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.permissionsWarningLabel = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.Save_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // minimizeToTrayCheckBox
            // 
            resources.ApplyResources(this.minimizeToTrayCheckBox, "minimizeToTrayCheckBox");
            this.minimizeToTrayCheckBox.Name = "minimizeToTrayCheckBox";
            this.minimizeToTrayCheckBox.UseVisualStyleBackColor = true;
            // 
            // opacityTextBox
            // 
            resources.ApplyResources(this.opacityTextBox, "opacityTextBox");
            this.opacityTextBox.Name = "opacityTextBox";
            // 
            // opacityLabel
            // 
            resources.ApplyResources(this.opacityLabel, "opacityLabel");
            this.opacityLabel.Name = "opacityLabel";
            // 
            // changeOpacityCheckBox
            // 
            resources.ApplyResources(this.changeOpacityCheckBox, "changeOpacityCheckBox");
            this.changeOpacityCheckBox.Name = "changeOpacityCheckBox";
            this.changeOpacityCheckBox.UseVisualStyleBackColor = true;
            this.changeOpacityCheckBox.CheckedChanged += new System.EventHandler(this.ChangeOpacity_Changed);
            // 
            // checkForUpdatesCheckBox
            // 
            resources.ApplyResources(this.checkForUpdatesCheckBox, "checkForUpdatesCheckBox");
            this.checkForUpdatesCheckBox.Name = "checkForUpdatesCheckBox";
            this.checkForUpdatesCheckBox.UseVisualStyleBackColor = true;
            this.checkForUpdatesCheckBox.CheckedChanged += new System.EventHandler(this.CheckForUpdates_Changed);
            // 
            // restoreLastTimeCheckBox
            // 
            resources.ApplyResources(this.restoreLastTimeCheckBox, "restoreLastTimeCheckBox");
            this.restoreLastTimeCheckBox.Name = "restoreLastTimeCheckBox";
            this.restoreLastTimeCheckBox.UseVisualStyleBackColor = true;
            // 
            // startWithWindowsCheckBox
            // 
            resources.ApplyResources(this.startWithWindowsCheckBox, "startWithWindowsCheckBox");
            this.startWithWindowsCheckBox.Name = "startWithWindowsCheckBox";
            this.startWithWindowsCheckBox.UseVisualStyleBackColor = true;
            // 
            // resetAutoSnoozeCheckBox
            // 
            resources.ApplyResources(this.resetAutoSnoozeCheckBox, "resetAutoSnoozeCheckBox");
            this.resetAutoSnoozeCheckBox.Name = "resetAutoSnoozeCheckBox";
            this.resetAutoSnoozeCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowInfiniteAutoSnoozeCheckBox
            // 
            resources.ApplyResources(this.allowInfiniteAutoSnoozeCheckBox, "allowInfiniteAutoSnoozeCheckBox");
            this.allowInfiniteAutoSnoozeCheckBox.Name = "allowInfiniteAutoSnoozeCheckBox";
            this.allowInfiniteAutoSnoozeCheckBox.UseVisualStyleBackColor = true;
            this.allowInfiniteAutoSnoozeCheckBox.CheckedChanged += new System.EventHandler(this.AllowInfiniteAutoSnooze_Changed);
            // 
            // maxAutoSnoozeLabel
            // 
            resources.ApplyResources(this.maxAutoSnoozeLabel, "maxAutoSnoozeLabel");
            this.maxAutoSnoozeLabel.Name = "maxAutoSnoozeLabel";
            // 
            // maxAutoSnoozesTextBox
            // 
            resources.ApplyResources(this.maxAutoSnoozesTextBox, "maxAutoSnoozesTextBox");
            this.maxAutoSnoozesTextBox.Name = "maxAutoSnoozesTextBox";
            // 
            // allowAutoSnoozeCheckBox
            // 
            resources.ApplyResources(this.allowAutoSnoozeCheckBox, "allowAutoSnoozeCheckBox");
            this.allowAutoSnoozeCheckBox.Name = "allowAutoSnoozeCheckBox";
            this.allowAutoSnoozeCheckBox.UseVisualStyleBackColor = true;
            this.allowAutoSnoozeCheckBox.CheckedChanged += new System.EventHandler(this.AllowAutoSnooze_Changed);
            // 
            // allowSnoozeCheckBox
            // 
            resources.ApplyResources(this.allowSnoozeCheckBox, "allowSnoozeCheckBox");
            this.allowSnoozeCheckBox.Name = "allowSnoozeCheckBox";
            this.allowSnoozeCheckBox.UseVisualStyleBackColor = true;
            this.allowSnoozeCheckBox.CheckedChanged += new System.EventHandler(this.AllowSnooze_Changed);
            // 
            // snoozeTimeLabel
            // 
            resources.ApplyResources(this.snoozeTimeLabel, "snoozeTimeLabel");
            this.snoozeTimeLabel.Name = "snoozeTimeLabel";
            // 
            // snoozeTimeTextBox
            // 
            resources.ApplyResources(this.snoozeTimeTextBox, "snoozeTimeTextBox");
            this.snoozeTimeTextBox.Name = "snoozeTimeTextBox";
            // 
            // minuteCheckBox
            // 
            resources.ApplyResources(this.minuteCheckBox, "minuteCheckBox");
            this.minuteCheckBox.Name = "minuteCheckBox";
            this.minuteCheckBox.UseVisualStyleBackColor = true;
            // 
            // morningReminderCheckBox
            // 
            resources.ApplyResources(this.morningReminderCheckBox, "morningReminderCheckBox");
            this.morningReminderCheckBox.Name = "morningReminderCheckBox";
            this.morningReminderCheckBox.UseVisualStyleBackColor = true;
            // 
            // configureWindowsUpdateCheckBox
            // 
            resources.ApplyResources(this.configureWindowsUpdateCheckBox, "configureWindowsUpdateCheckBox");
            this.configureWindowsUpdateCheckBox.Name = "configureWindowsUpdateCheckBox";
            this.configureWindowsUpdateCheckBox.UseVisualStyleBackColor = true;
            // 
            // beepsPerMinuteTextBox
            // 
            resources.ApplyResources(this.beepsPerMinuteTextBox, "beepsPerMinuteTextBox");
            this.beepsPerMinuteTextBox.Name = "beepsPerMinuteTextBox";
            // 
            // beepFrequencyLabel
            // 
            resources.ApplyResources(this.beepFrequencyLabel, "beepFrequencyLabel");
            this.beepFrequencyLabel.Name = "beepFrequencyLabel";
            // 
            // changeBeepFrequencyCheckBox
            // 
            resources.ApplyResources(this.changeBeepFrequencyCheckBox, "changeBeepFrequencyCheckBox");
            this.changeBeepFrequencyCheckBox.Name = "changeBeepFrequencyCheckBox";
            this.changeBeepFrequencyCheckBox.UseVisualStyleBackColor = true;
            this.changeBeepFrequencyCheckBox.CheckedChanged += new System.EventHandler(this.ChangeBeepFrequency_Changed);
            // 
            // setDefaultsButton
            // 
            resources.ApplyResources(this.setDefaultsButton, "setDefaultsButton");
            this.setDefaultsButton.Name = "setDefaultsButton";
            this.setDefaultsButton.UseVisualStyleBackColor = true;
            this.setDefaultsButton.Click += new System.EventHandler(this.SetDefaults_Click);
            // 
            // suggestLinkLabel
            // 
            this.suggestLinkLabel.ActiveLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.suggestLinkLabel, "suggestLinkLabel");
            this.suggestLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.suggestLinkLabel.Name = "suggestLinkLabel";
            this.suggestLinkLabel.TabStop = true;
            this.suggestLinkLabel.VisitedLinkColor = System.Drawing.Color.Black;
            this.suggestLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Suggest_Clicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.minuteCheckBox);
            this.tabPage1.Controls.Add(this.morningReminderCheckBox);
            this.tabPage1.Controls.Add(this.changeBeepFrequencyCheckBox);
            this.tabPage1.Controls.Add(this.configureWindowsUpdateCheckBox);
            this.tabPage1.Controls.Add(this.beepFrequencyLabel);
            this.tabPage1.Controls.Add(this.beepsPerMinuteTextBox);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.useBeepCheckBox);
            this.tabPage2.Controls.Add(this.faderComboBox);
            this.tabPage2.Controls.Add(this.fadeMusicCheckBox);
            this.tabPage2.Controls.Add(this.randomizeCheckBox);
            this.tabPage2.Controls.Add(this.newSongEveryTimeCheckBox);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // useBeepCheckBox
            // 
            resources.ApplyResources(this.useBeepCheckBox, "useBeepCheckBox");
            this.useBeepCheckBox.Name = "useBeepCheckBox";
            this.useBeepCheckBox.UseVisualStyleBackColor = true;
            // 
            // faderComboBox
            // 
            this.faderComboBox.FormattingEnabled = true;
            this.faderComboBox.Items.AddRange(new object[] {
            resources.GetString("faderComboBox.Items"),
            resources.GetString("faderComboBox.Items1"),
            resources.GetString("faderComboBox.Items2"),
            resources.GetString("faderComboBox.Items3"),
            resources.GetString("faderComboBox.Items4"),
            resources.GetString("faderComboBox.Items5"),
            resources.GetString("faderComboBox.Items6")});
            resources.ApplyResources(this.faderComboBox, "faderComboBox");
            this.faderComboBox.Name = "faderComboBox";
            // 
            // fadeMusicCheckBox
            // 
            resources.ApplyResources(this.fadeMusicCheckBox, "fadeMusicCheckBox");
            this.fadeMusicCheckBox.Name = "fadeMusicCheckBox";
            this.fadeMusicCheckBox.UseVisualStyleBackColor = true;
            this.fadeMusicCheckBox.CheckedChanged += new System.EventHandler(this.FadeMusic_Changed);
            // 
            // randomizeCheckBox
            // 
            resources.ApplyResources(this.randomizeCheckBox, "randomizeCheckBox");
            this.randomizeCheckBox.Name = "randomizeCheckBox";
            this.randomizeCheckBox.UseVisualStyleBackColor = true;
            // 
            // newSongEveryTimeCheckBox
            // 
            resources.ApplyResources(this.newSongEveryTimeCheckBox, "newSongEveryTimeCheckBox");
            this.newSongEveryTimeCheckBox.Name = "newSongEveryTimeCheckBox";
            this.newSongEveryTimeCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.White;
            this.tabPage3.Controls.Add(this.resetAutoSnoozeCheckBox);
            this.tabPage3.Controls.Add(this.allowSnoozeCheckBox);
            this.tabPage3.Controls.Add(this.allowInfiniteAutoSnoozeCheckBox);
            this.tabPage3.Controls.Add(this.snoozeTimeTextBox);
            this.tabPage3.Controls.Add(this.maxAutoSnoozeLabel);
            this.tabPage3.Controls.Add(this.snoozeTimeLabel);
            this.tabPage3.Controls.Add(this.maxAutoSnoozesTextBox);
            this.tabPage3.Controls.Add(this.allowAutoSnoozeCheckBox);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.White;
            this.tabPage4.Controls.Add(this.updateComboBox);
            this.tabPage4.Controls.Add(this.checkForUpdatesCheckBox);
            this.tabPage4.Controls.Add(this.startWithWindowsCheckBox);
            this.tabPage4.Controls.Add(this.restoreLastTimeCheckBox);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            // 
            // updateComboBox
            // 
            this.updateComboBox.FormattingEnabled = true;
            this.updateComboBox.Items.AddRange(new object[] {
            resources.GetString("updateComboBox.Items"),
            resources.GetString("updateComboBox.Items1"),
            resources.GetString("updateComboBox.Items2"),
            resources.GetString("updateComboBox.Items3")});
            resources.ApplyResources(this.updateComboBox, "updateComboBox");
            this.updateComboBox.Name = "updateComboBox";
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.White;
            this.tabPage5.Controls.Add(this.alwaysOnTopCheckBox);
            this.tabPage5.Controls.Add(this.minimizeToTrayCheckBox);
            this.tabPage5.Controls.Add(this.changeOpacityCheckBox);
            this.tabPage5.Controls.Add(this.opacityTextBox);
            this.tabPage5.Controls.Add(this.opacityLabel);
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            // 
            // alwaysOnTopCheckBox
            // 
            resources.ApplyResources(this.alwaysOnTopCheckBox, "alwaysOnTopCheckBox");
            this.alwaysOnTopCheckBox.Name = "alwaysOnTopCheckBox";
            this.alwaysOnTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // permissionsWarningLabel
            // 
            resources.ApplyResources(this.permissionsWarningLabel, "permissionsWarningLabel");
            this.permissionsWarningLabel.Name = "permissionsWarningLabel";
            // 
            // Options
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.permissionsWarningLabel);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.suggestLinkLabel);
            this.Controls.Add(this.setDefaultsButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Options_FormClosed);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Options()
        {
            InitializeComponent();
            // TopMost comes from the stored value, not from the check box, and no handler is wired
            // to alwaysOnTopCheckBox, so editing that box does not affect this dialog until it is
            // reopened.
            TopMost = AlarmRegistry.GetAlwaysOnTop();
            Populate();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, plus recording whether the dialog was
        /// opened from the command line.
        /// </summary>
        public Options(bool commandLine)
        {
            InitializeComponent();
            TopMost = AlarmRegistry.GetAlwaysOnTop();
            Populate();
            startedFromCmd = commandLine;
        }

        /// <summary>
        /// Because the form disposes itself here, an Options instance cannot be shown again after
        /// it closes, and callers need a new instance each time.
        /// </summary>
        private void Options_FormClosed(object sender, FormClosedEventArgs e) { Dispose(); }

        /// <summary>
        /// Assigning Checked fires the CheckedChanged handlers wired in InitializeComponent
        /// whenever a value actually changes, so toggles can run partway through with partly filled
        /// state. The explicit toggle calls at the end recompute the enabled states from the final
        /// values.
        /// </summary>
        private void Populate()
        {
            // Populate General Tab
            checkForUpdatesCheckBox.Checked = AlarmRegistry.GetCheckForUpdates();
            configureWindowsUpdateCheckBox.Checked = AlarmRegistry.GetPreventWindowsUpdateRestart();
            minuteCheckBox.Checked = AlarmRegistry.GetDisplayAllMinutePossibilities();
            morningReminderCheckBox.Checked = AlarmRegistry.GetUseMorningReminder();
            restoreLastTimeCheckBox.Checked = AlarmRegistry.GetRestoreLastTime();
            startWithWindowsCheckBox.Checked = AlarmRegistry.GetStartWithWindows();
            // SelectedIndex must be -1 or a valid item index (0-3 for this box, 0-6 for the fader
            // box). A stored value outside that range makes the ComboBox setter throw
            // ArgumentOutOfRangeException.
            updateComboBox.SelectedIndex = AlarmRegistry.GetUpdateOccurrence();

            // Populate Music Tab
            faderComboBox.SelectedIndex = AlarmRegistry.GetFadeMusicTime();

            // Populate Snooze Tab
            allowAutoSnoozeCheckBox.Checked = AlarmRegistry.GetAllowAutoSnooze();
            allowSnoozeCheckBox.Checked = AlarmRegistry.GetAllowSnooze();
            allowInfiniteAutoSnoozeCheckBox.Checked = AlarmRegistry.GetAllowInfiniteAutoSnooze();
            maxAutoSnoozesTextBox.Text = AlarmRegistry.GetMaxAutoSnoozes().ToString();
            resetAutoSnoozeCheckBox.Checked = AlarmRegistry.GetResetAutoSnoozeCount();
            snoozeTimeTextBox.Text = AlarmRegistry.GetSnoozeTime().ToString();

            // Populate Beeping Tab
            beepsPerMinuteTextBox.Text = AlarmRegistry.GetBeepsPerMinute().ToString();
            changeBeepFrequencyCheckBox.Checked = AlarmRegistry.GetAllowChangeFrequency();

            // Populate Display Tab
            alwaysOnTopCheckBox.Checked = AlarmRegistry.GetAlwaysOnTop();
            changeOpacityCheckBox.Checked = AlarmRegistry.GetAllowChangeOpacity();
            minimizeToTrayCheckBox.Checked = AlarmRegistry.GetMinimizeToTray();
            opacityTextBox.Text = AlarmRegistry.GetWindowOpacity().ToString();

            // Populate Music Tab
            fadeMusicCheckBox.Checked = AlarmRegistry.GetFadeMusic();
            randomizeCheckBox.Checked = AlarmRegistry.GetRandomizePlaylist();
            newSongEveryTimeCheckBox.Checked = AlarmRegistry.GetNewSongEachTime();
            useBeepCheckBox.Checked = AlarmRegistry.GetUseBeepingInstead();

            // Populate Enabled/Disbaled Settings
            Toggle_AllowAutoSnooze(AlarmRegistry.GetAllowAutoSnooze());
            Toggle_AllowInfiniteAutoSnooze(AlarmRegistry.GetAllowInfiniteAutoSnooze());
            Toggle_AllowSnooze(AlarmRegistry.GetAllowSnooze());
            Toggle_ChangeBeepFrequency(AlarmRegistry.GetAllowChangeFrequency());
            Toggle_ChangeOpacity(AlarmRegistry.GetAllowChangeOpacity());
            updateComboBox.Enabled = checkForUpdatesCheckBox.Checked;
            faderComboBox.Enabled = fadeMusicCheckBox.Checked;

            // Restricted users get the Windows update and start-with-Windows options hidden and
            // unchecked, so SaveSettings writes false for both.
            if (AlarmRegistry.IsRestrictedUser)
            {
                configureWindowsUpdateCheckBox.Visible = configureWindowsUpdateCheckBox.Checked = false;
                startWithWindowsCheckBox.Visible = startWithWindowsCheckBox.Checked = false;
                Size = new System.Drawing.Size(415, 335);
                permissionsWarningLabel.Visible = true;
            }
        } /// Populate

        /// <summary>
        /// Returns true only after every check passes and AlarmRegistry.Save has run. The boolean
        /// setters run first and unconditionally, so on a false return AlarmRegistry already holds
        /// some edited values. Each failing check shows an error, clears the offending field and
        /// returns at once, so later fields are neither validated nor stored.
        /// </summary>
        private bool SaveSettings()
        {
            // Save General Settings
            AlarmRegistry.SetAllowAutoSnooze(allowAutoSnoozeCheckBox.Checked);
            AlarmRegistry.SetAllowChangeFrequency(changeBeepFrequencyCheckBox.Checked);
            AlarmRegistry.SetAllowChangeOpacity(changeOpacityCheckBox.Checked);
            AlarmRegistry.SetAllowInfiniteAutoSnooze(allowInfiniteAutoSnoozeCheckBox.Checked);
            AlarmRegistry.SetAllowSnooze(allowSnoozeCheckBox.Checked);
            AlarmRegistry.SetAlwaysOnTop(alwaysOnTopCheckBox.Checked);
            AlarmRegistry.SetCheckForUpdates(checkForUpdatesCheckBox.Checked);
            AlarmRegistry.SetPreventWindowsUpdateRestart(configureWindowsUpdateCheckBox.Checked);
            AlarmRegistry.SetDisplayAllMinutePossibilities(minuteCheckBox.Checked);
            AlarmRegistry.SetFadeMusic(fadeMusicCheckBox.Checked);
            AlarmRegistry.SetMinimizeToTray(minimizeToTrayCheckBox.Checked);
            AlarmRegistry.SetRandomizePlaylist(randomizeCheckBox.Checked);
            AlarmRegistry.SetResetAutoSnoozeCount(resetAutoSnoozeCheckBox.Checked);
            AlarmRegistry.SetNewSongEachTime(newSongEveryTimeCheckBox.Checked);
            AlarmRegistry.SetRestoreLastTime(restoreLastTimeCheckBox.Checked);
            AlarmRegistry.SetStartWithWindows(startWithWindowsCheckBox.Checked);
            AlarmRegistry.SetUseBeepingInstead(useBeepCheckBox.Checked);
            AlarmRegistry.SetUseMorningReminder(morningReminderCheckBox.Checked);

            // The interval is stored only when update checks are on; with them off, the previously
            // stored index is left as it was.
            if (checkForUpdatesCheckBox.Checked)
            {
                if (updateComboBox.SelectedIndex >= 0)
                    AlarmRegistry.SetUpdateOccurrence(updateComboBox.SelectedIndex);
                else
                {
                    Constants.DisplayMsg(Enums.MessageType.Error, "Invalid Update Interval", "Please choose a value from the dropdown box.");
                    updateComboBox.Text = "";
                    return false;
                }
            } /// Check For Update Occurance

            // Same pattern as the update interval: an unselected fade time (index -1) is rejected
            // only when fading is on.
            if (fadeMusicCheckBox.Checked)
            {
                if (faderComboBox.SelectedIndex >= 0)
                    AlarmRegistry.SetFadeMusicTime(faderComboBox.SelectedIndex);
                else
                {
                    Constants.DisplayMsg(Enums.MessageType.Error, "Invalid Fade Time", "Please choose a value from the dropdown box.");
                    faderComboBox.Text = "";
                    return false;
                }
            } /// Music Fade-Out Timing

            // Save Advanced Settings
            int value;

            // Each numeric field is parsed with Convert.ToInt32 and checked against inclusive
            // Enums bounds; a parse failure and an out-of-range value both land in the catch.
            // Example: "abc" or an empty box throws FormatException, and a value one below
            // Enums.Minimum.BeepsPerMinute fails the range test. The message text carries its own
            // copy of the range.
            if (changeBeepFrequencyCheckBox.Checked)
            {
                try
                {
                    value = Convert.ToInt32(beepsPerMinuteTextBox.Text);
                    if (value < (int)Enums.Minimum.BeepsPerMinute || value > (int)Enums.Maximum.BeepsPerMinute) throw new Exception();
                    AlarmRegistry.SetBeepsPerMinute(value);
                }
                catch
                {
                    Constants.DisplayMsg(Enums.MessageType.Error, "Invalid Number of Beeps Per Minute", "Beeps Per Minute must be 60-300 beeps.");
                    beepsPerMinuteTextBox.Clear();
                    return false;
                }
            } /// Beeps Per Minute

            if (allowSnoozeCheckBox.Checked)
            {
                try
                {
                    value = Convert.ToInt32(snoozeTimeTextBox.Text);
                    if (value < (int)Enums.Minimum.SnoozeTime || value > (int)Enums.Maximum.SnoozeTime) throw new Exception();
                    AlarmRegistry.SetSnoozeTime(value);
                }
                catch
                {
                    Constants.DisplayMsg(Enums.MessageType.Error, "Invalid Snooze Time", "Snooze Time must be 2-60 minutes.");
                    snoozeTimeTextBox.Clear();
                    return false;
                }
            } /// Snooze Time

            // This check is gated on the text box's Enabled state rather than on a check box. The
            // value is therefore saved only when snoozing and auto-snoozing are both on and
            // infinite auto-snooze is off, which matches how the Toggle_ helpers enable this box.
            if (maxAutoSnoozesTextBox.Enabled)
            {
                try
                {
                    value = Convert.ToInt32(maxAutoSnoozesTextBox.Text);
                    if (value < (int)Enums.Minimum.MaxAutoSnoozes || value > (int)Enums.Maximum.MaxAutoSnoozes) throw new Exception();
                    AlarmRegistry.SetMaxAutoSnoozes(Convert.ToInt32(maxAutoSnoozesTextBox.Text));
                }
                catch
                {
                    Constants.DisplayMsg(Enums.MessageType.Error, "Invalid Number of Auto Snoozes", "Max Auto Snoozes must be 1-9 snoozes.");
                    maxAutoSnoozesTextBox.Clear();
                    return false;
                }
            } /// Max No. of Auto Snoozes

            if (changeOpacityCheckBox.Checked)
            {
                try
                {
                    value = Convert.ToInt32(opacityTextBox.Text);
                    if (value < (int)Enums.Minimum.WindowOpacity || value > (int)Enums.Maximum.WindowOpacity) throw new Exception();
                    AlarmRegistry.SetWindowOpacity(Convert.ToInt32(opacityTextBox.Text));
                }
                catch
                {
                    Constants.DisplayMsg(Enums.MessageType.Error, "Invalid Opacity", "Opacity must be 10-100 percent.");
                    opacityTextBox.Clear();
                    return false;
                }
            } /// Opacity

            AlarmRegistry.Save();
            return true;
        } /// SaveSettings

        /// <summary>
        /// Each check box handler forwards its new state to the matching helper, so the helpers are
        /// the one place that decides enabled state and label colour.
        /// </summary>
        private void AllowAutoSnooze_Changed(object sender, EventArgs e) { Toggle_AllowAutoSnooze(allowAutoSnoozeCheckBox.Checked); }
        private void AllowInfiniteAutoSnooze_Changed(object sender, EventArgs e) { Toggle_AllowInfiniteAutoSnooze(allowInfiniteAutoSnoozeCheckBox.Checked); }
        private void AllowSnooze_Changed(object sender, EventArgs e) { Toggle_AllowSnooze(allowSnoozeCheckBox.Checked); }
        /// <summary>
        /// Closes without calling SaveSettings; defaults already applied through Set Defaults are
        /// not undone here.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e) { this.Close(); }
        private void ChangeBeepFrequency_Changed(object sender, EventArgs e) { Toggle_ChangeBeepFrequency(changeBeepFrequencyCheckBox.Checked); }
        private void ChangeOpacity_Changed(object sender, EventArgs e) { Toggle_ChangeOpacity(changeOpacityCheckBox.Checked); }
        private void CheckForUpdates_Changed(object sender, EventArgs e) { updateComboBox.Enabled = checkForUpdatesCheckBox.Checked; }
        private void FadeMusic_Changed(object sender, EventArgs e) { faderComboBox.Enabled = fadeMusicCheckBox.Checked; }

        private void Save_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open so the user can correct the field that was cleared.
            if (SaveSettings()) Close();
            else AlarmRegistry.Load(); ///Restore original settings
        }

        private void SetDefaults_Click(object sender, EventArgs e)
        {
            // DisplayMsg returns the user's DialogResult; any answer other than Yes leaves
            // settings and controls unchanged.
            if (Constants.DisplayMsg(Enums.MessageType.Question, "Warning...", "All settings will be restored to their defaults.  This process will erase all current settings.\n\nDo you wish to continue?") == DialogResult.Yes)
            {
                AlarmRegistry.SetDefaults();
                // Populate re-reads AlarmRegistry, so the controls show the defaults at once,
                // toggled states included.
                Populate();
            }
        } /// SetDefaults

        private void Suggest_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands a mailto link to the shell, which opens the system's default mail handler; the
            // dialog then closes without saving edits.
            System.Diagnostics.Process.Start("mailto:suggestions@feedback.example?Subject=Alarm 3.5.5 Suggestion");
            this.Close();
        }

        /// <summary>
        /// The reset box and the max box are enabled only when auto-snooze is on and infinite
        /// auto-snooze is off, and the label ends black exactly when the max box is usable.
        /// Example: isOn true with infinite checked leaves the infinite box enabled but the max box
        /// disabled and its label gray.
        /// </summary>
        private void Toggle_AllowAutoSnooze(bool isOn)
        {
            allowInfiniteAutoSnoozeCheckBox.Enabled = isOn;
            resetAutoSnoozeCheckBox.Enabled = isOn && !allowInfiniteAutoSnoozeCheckBox.Checked;
            if (isOn)
            {
                maxAutoSnoozesTextBox.Enabled = !allowInfiniteAutoSnoozeCheckBox.Checked;
                maxAutoSnoozeLabel.ForeColor = Color.Black;
                if (allowInfiniteAutoSnoozeCheckBox.Checked) maxAutoSnoozeLabel.ForeColor = Color.Gray; else maxAutoSnoozeLabel.ForeColor = Color.Black;
            }
            else
            {
                maxAutoSnoozeLabel.ForeColor = Color.Gray;
                maxAutoSnoozesTextBox.Enabled = false;
            }
        } /// Toggle_AllowAutoSnooze

        private void Toggle_AllowInfiniteAutoSnooze(bool isOn)
        {
            // Does nothing while auto-snooze is unchecked, leaving the disabled state
            // Toggle_AllowAutoSnooze already set. Otherwise the enabled state of the max box and
            // the reset box is the inverse of isOn.
            if (allowAutoSnoozeCheckBox.Checked)
            {
                maxAutoSnoozesTextBox.Enabled = !isOn;
                resetAutoSnoozeCheckBox.Enabled = !isOn;
                if (maxAutoSnoozesTextBox.Enabled) maxAutoSnoozeLabel.ForeColor = Color.Black; else maxAutoSnoozeLabel.ForeColor = Color.Gray;
            }
        } /// ToggleAllowInifiniteAutoSnooze

        private void Toggle_AllowSnooze(bool isOn)
        {
            // Disabling snooze cascades: the auto-snooze box is disabled and
            // Toggle_AllowAutoSnooze(false) greys its dependents. Their Checked values are kept,
            // so re-enabling restores the layout from the current auto-snooze state.
            snoozeTimeTextBox.Enabled = isOn;
            if (isOn)
            {
                snoozeTimeLabel.ForeColor = Color.Black;
                allowAutoSnoozeCheckBox.Enabled = true;
                Toggle_AllowAutoSnooze(allowAutoSnoozeCheckBox.Checked);
            }
            else
            {
                snoozeTimeLabel.ForeColor = Color.Gray;
                allowAutoSnoozeCheckBox.Enabled = false;
                Toggle_AllowAutoSnooze(false);
            }
        } /// ToggleAllowSnooze

        private void Toggle_ChangeBeepFrequency(bool isOn)
        {
            // SaveSettings validates this box only in the on state, so a disabled box may hold any
            // text.
            beepsPerMinuteTextBox.Enabled = isOn;
            if (isOn) beepFrequencyLabel.ForeColor = Color.Black; else beepFrequencyLabel.ForeColor = Color.Gray;
        }

        private void Toggle_ChangeOpacity(bool isOn)
        {
            // Same pattern for opacity; when it is off, SaveSettings neither validates nor stores
            // the opacity text.
            opacityTextBox.Enabled = isOn;
            if (isOn) opacityLabel.ForeColor = Color.Black; else opacityLabel.ForeColor = Color.Gray;
        }

    }
}
