/*
 * Presents a tabbed dialog that loads every alarm setting from AlarmRegistry into checkboxes, text
 * boxes and combo boxes, lets the user edit them, and writes them back. Populate copies the stored
 * values into the controls and then runs the Toggle_ helpers, which enable or grey out dependent
 * inputs. The CheckedChanged handlers call the same helpers as the user clicks. Save_Click runs
 * SaveSettings, which checks the launcher path, the combo choices and the numeric boxes in a fixed
 * order, calls the AlarmRegistry setters and finally AlarmRegistry.Save. On the first failure it
 * shows a message and returns false, and Save_Click then reloads the registry; closing the form by
 * any path disposes it in Options_FormClosed.
 */
using System;
using System.Diagnostics;
using System.IO;

using Alarm.Core;
using Alarm.Properties;

namespace Alarm.Forms
{
    /// <summary>
    /// Fixed-border dialog with no minimize or maximize box and no taskbar button, as set at the
    /// end of InitializeComponent; its settings are read and written through the static
    /// AlarmRegistry.
    /// </summary>
    public class Options : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so one value is shared by every Options instance and outlives a disposed form;
        /// only the command-line constructor assigns it.
        /// </summary>
        private static bool startedFromCmd;

        #region Windows-Generated Code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox snoozeTimeTextBox;
        private System.Windows.Forms.Label snoozeTimeLabel;
        private System.Windows.Forms.CheckBox allowSnoozeCheckBox;
        private System.Windows.Forms.CheckBox allowInfiniteAutoSnoozeCheckBox;
        private System.Windows.Forms.Label maxAutoSnoozeLabel;
        private System.Windows.Forms.TextBox maxAutoSnoozesTextBox;
        private System.Windows.Forms.CheckBox allowAutoSnoozeCheckBox;
        private System.Windows.Forms.Label beepFrequencyLabel;
        private System.Windows.Forms.CheckBox changeBeepFrequencyCheckBox;
        private System.Windows.Forms.CheckBox restoreLastTimeCheckBox;
        private System.Windows.Forms.CheckBox startWithWindowsCheckBox;
        private System.Windows.Forms.TextBox beepsPerMinuteTextBox;
        private System.Windows.Forms.Label opacityLabel;
        private System.Windows.Forms.CheckBox changeOpacityCheckBox;
        private System.Windows.Forms.TextBox opacityTextBox;
        private System.Windows.Forms.Button setDefaultsButton;
        private System.Windows.Forms.LinkLabel suggestLinkLabel;
        private System.Windows.Forms.CheckBox minimizeToTrayCheckBox;
        private System.Windows.Forms.CheckBox checkForUpdatesCheckBox;
        private System.Windows.Forms.CheckBox configureWindowsUpdateCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox morningReminderCheckBox;
        private System.Windows.Forms.CheckBox minuteCheckBox;
        private System.Windows.Forms.CheckBox resetAutoSnoozeCheckBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ComboBox updateComboBox;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox fadeMusicCheckBox;
        private System.Windows.Forms.CheckBox randomizeCheckBox;
        private System.Windows.Forms.CheckBox newSongEveryTimeCheckBox;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.ComboBox faderComboBox;
        private System.Windows.Forms.CheckBox alwaysOnTopCheckBox;
        private System.Windows.Forms.CheckBox useBeepCheckBox;
        private System.Windows.Forms.Label permissionsWarningLabel;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.CheckBox cbEnableLauncher;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtApplication;
        private System.Windows.Forms.CheckBox cbRetainFocus;
        private System.Windows.Forms.CheckBox ckbFocusAlarmTime;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal (disposing true) releases the designer container; the base
            // call then releases the form and its child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control takes its text, position and size from the form's resource file through
        /// ApplyResources, so visible strings and coordinates are changed there rather than here.
        /// Layout is suspended while controls are added to the six tab pages and resumed at the
        /// end, so the form lays out once. The combo box item lists also come from resources, and
        /// their order defines the index numbers that SaveSettings stores.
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
            this.ckbFocusAlarmTime = new System.Windows.Forms.CheckBox();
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
            this.cbRetainFocus = new System.Windows.Forms.CheckBox();
            this.alwaysOnTopCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtApplication = new System.Windows.Forms.TextBox();
            this.cbEnableLauncher = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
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
            this.tabPage6.SuspendLayout();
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
            this.tabControl1.Controls.Add(this.tabPage6);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.ckbFocusAlarmTime);
            this.tabPage1.Controls.Add(this.minuteCheckBox);
            this.tabPage1.Controls.Add(this.morningReminderCheckBox);
            this.tabPage1.Controls.Add(this.changeBeepFrequencyCheckBox);
            this.tabPage1.Controls.Add(this.configureWindowsUpdateCheckBox);
            this.tabPage1.Controls.Add(this.beepFrequencyLabel);
            this.tabPage1.Controls.Add(this.beepsPerMinuteTextBox);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // ckbFocusAlarmTime
            // 
            resources.ApplyResources(this.ckbFocusAlarmTime, "ckbFocusAlarmTime");
            this.ckbFocusAlarmTime.Name = "ckbFocusAlarmTime";
            this.ckbFocusAlarmTime.UseVisualStyleBackColor = true;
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
            this.tabPage5.Controls.Add(this.cbRetainFocus);
            this.tabPage5.Controls.Add(this.alwaysOnTopCheckBox);
            this.tabPage5.Controls.Add(this.minimizeToTrayCheckBox);
            this.tabPage5.Controls.Add(this.changeOpacityCheckBox);
            this.tabPage5.Controls.Add(this.opacityTextBox);
            this.tabPage5.Controls.Add(this.opacityLabel);
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            // 
            // cbRetainFocus
            // 
            resources.ApplyResources(this.cbRetainFocus, "cbRetainFocus");
            this.cbRetainFocus.Name = "cbRetainFocus";
            this.cbRetainFocus.UseVisualStyleBackColor = true;
            // 
            // alwaysOnTopCheckBox
            // 
            resources.ApplyResources(this.alwaysOnTopCheckBox, "alwaysOnTopCheckBox");
            this.alwaysOnTopCheckBox.Name = "alwaysOnTopCheckBox";
            this.alwaysOnTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.btnBrowse);
            this.tabPage6.Controls.Add(this.txtApplication);
            this.tabPage6.Controls.Add(this.cbEnableLauncher);
            this.tabPage6.Controls.Add(this.label3);
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtApplication
            // 
            resources.ApplyResources(this.txtApplication, "txtApplication");
            this.txtApplication.Name = "txtApplication";
            // 
            // cbEnableLauncher
            // 
            resources.ApplyResources(this.cbEnableLauncher, "cbEnableLauncher");
            this.cbEnableLauncher.Name = "cbEnableLauncher";
            this.cbEnableLauncher.UseVisualStyleBackColor = true;
            this.cbEnableLauncher.CheckedChanged += new System.EventHandler(this.cbEnableLauncher_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Options()
        {
            // InitializeComponent must run first, because TopMost and Populate both touch controls
            // that exist only after it.
            InitializeComponent();
            // TopMost follows the stored always-on-top value rather than the checkbox, so a change
            // made in this dialog affects its own TopMost only the next time it is opened.
            this.TopMost = AlarmRegistry.GetAlwaysOnTop();
            Populate();
            // This constructor hides the suggestion link; the command-line constructor leaves it
            // as the resource file sets it.
            this.suggestLinkLabel.Visible = false;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, except that it keeps the suggestion link
        /// and records the flag in the static startedFromCmd.
        /// </summary>
        public Options(bool commandLine)
        {
            InitializeComponent();
            this.TopMost = AlarmRegistry.GetAlwaysOnTop();
            Populate();
            startedFromCmd = commandLine;
        }

        /// <summary>
        /// Because the form disposes itself on close, an Options instance cannot be shown again
        /// afterwards, and a new one is needed each time.
        /// </summary>
        private void Options_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Assigning Checked raises CheckedChanged when the value actually changes, so some
        /// handlers fire during these assignments. The explicit Toggle_ calls that follow set the
        /// enabled state even when a box already held the stored value and no event fired.
        /// </summary>
        private void Populate()
        {
            this.checkForUpdatesCheckBox.Checked		 = AlarmRegistry.GetCheckForUpdates();
            this.configureWindowsUpdateCheckBox.Checked  = AlarmRegistry.GetPreventWindowsUpdateRestart();
            this.minuteCheckBox.Checked					 = AlarmRegistry.GetDisplayAllMinutePossibilities();
            this.morningReminderCheckBox.Checked		 = AlarmRegistry.GetUseMorningReminder();
            this.restoreLastTimeCheckBox.Checked		 = AlarmRegistry.GetRestoreLastTime();
            this.startWithWindowsCheckBox.Checked		 = AlarmRegistry.GetStartWithWindows();
            // SelectedIndex must be -1 or a valid index (0-3 for the four update items, 0-6 for
            // the seven fader items); a stored value outside that range makes the ComboBox throw
            // ArgumentOutOfRangeException.
            this.updateComboBox.SelectedIndex			 = AlarmRegistry.GetUpdateOccurrence();
            this.faderComboBox.SelectedIndex			 = AlarmRegistry.GetFadeMusicTime();            
            this.allowAutoSnoozeCheckBox.Checked		 = AlarmRegistry.GetAllowAutoSnooze();
            this.allowSnoozeCheckBox.Checked			 = AlarmRegistry.GetAllowSnooze();
            this.allowInfiniteAutoSnoozeCheckBox.Checked = AlarmRegistry.GetAllowInfiniteAutoSnooze();
            this.maxAutoSnoozesTextBox.Text				 = AlarmRegistry.GetMaxAutoSnoozes().ToString();
            this.resetAutoSnoozeCheckBox.Checked		 = AlarmRegistry.GetResetAutoSnoozeCount();
            this.snoozeTimeTextBox.Text					 = AlarmRegistry.GetSnoozeTime().ToString();
            this.beepsPerMinuteTextBox.Text				 = AlarmRegistry.GetBeepsPerMinute().ToString();
            this.changeBeepFrequencyCheckBox.Checked	 = AlarmRegistry.GetAllowChangeFrequency();
            this.alwaysOnTopCheckBox.Checked			 = AlarmRegistry.GetAlwaysOnTop();
            this.changeOpacityCheckBox.Checked			 = AlarmRegistry.GetAllowChangeOpacity();
            this.minimizeToTrayCheckBox.Checked			 = AlarmRegistry.GetMinimizeToTray();
            this.opacityTextBox.Text					 = AlarmRegistry.GetWindowOpacity().ToString();            
            this.fadeMusicCheckBox.Checked				 = AlarmRegistry.GetFadeMusic();
            this.randomizeCheckBox.Checked			     = AlarmRegistry.GetRandomizePlaylist();
            this.newSongEveryTimeCheckBox.Checked		 = AlarmRegistry.GetNewSongEachTime();
            this.useBeepCheckBox.Checked				 = AlarmRegistry.GetUseBeepingInstead();
            this.txtApplication.Text                     = AlarmRegistry.GetApplicationFilename();
            this.cbEnableLauncher.Checked                = AlarmRegistry.GetUseApplicationLauncher();
            this.cbRetainFocus.Checked                   = AlarmRegistry.GetRetainFocus();
            this.ckbFocusAlarmTime.Checked               = AlarmRegistry.GetFocusAlarmTime();
            // Order matters here: Toggle_AllowSnooze runs last, and when snooze is off it calls
            // Toggle_AllowAutoSnooze(false), overriding the state set just before. Example: with
            // snooze off, auto snooze on and infinite off, the first call enables the max count
            // box and the last call disables it again.
            Toggle_AllowAutoSnooze(AlarmRegistry.GetAllowAutoSnooze());
            Toggle_AllowInfiniteAutoSnooze(AlarmRegistry.GetAllowInfiniteAutoSnooze());
            Toggle_AllowSnooze(AlarmRegistry.GetAllowSnooze());
            Toggle_ChangeBeepFrequency(AlarmRegistry.GetAllowChangeFrequency());
            Toggle_ChangeOpacity(AlarmRegistry.GetAllowChangeOpacity());
            this.updateComboBox.Enabled                  = checkForUpdatesCheckBox.Checked;
            this.faderComboBox.Enabled                   = fadeMusicCheckBox.Checked;
            this.txtApplication.Enabled                  = this.cbEnableLauncher.Checked;
            this.btnBrowse.Enabled                       = this.cbEnableLauncher.Checked;

            // For restricted accounts the Windows Update and start-with-Windows boxes are hidden
            // and forced unchecked, so SaveSettings writes false for both. The dialog grows from
            // 307 to 345 pixels high, 38 more, to fit the warning label.
            if (AlarmRegistry.IsRestrictedUser)
            {
                this.configureWindowsUpdateCheckBox.Visible = this.configureWindowsUpdateCheckBox.Checked = false;
                this.startWithWindowsCheckBox.Visible       = this.startWithWindowsCheckBox.Checked       = false;
                this.Size = new System.Drawing.Size(415, 345);
                permissionsWarningLabel.Visible             = true;
            }
            else
            {
                // This branch also matters when SetDefaults_Click calls Populate again, because it
                // restores visibility and the smaller height.
                configureWindowsUpdateCheckBox.Visible      = true;
                startWithWindowsCheckBox.Visible            = true;
                this.Size = new System.Drawing.Size(415, 307);
                permissionsWarningLabel.Visible             = false;
            }
        }

        /// <summary>
        /// Saves all settings on the form. 
        /// Will not save settings that are invalid.
        /// </summary>
        /// <returns>True if the settings were saved. False if not.</returns>
        private bool SaveSettings()
        {            
            //if they want to enable the launcher, they need a valid executable file.
            //Because folders may naturally have the ".exe" suffix, we must ensure the user didn't select a directory.
            if (cbEnableLauncher.Checked)
            {
                // File.Exists is also false for an empty or missing path, and the suffix test
                // ignores case, so Tool.EXE passes while Tool.exe.lnk fails.
                if (!File.Exists(txtApplication.Text) || !txtApplication.Text.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    System.Windows.Forms.MessageBox.Show("Invalid Launchable File.  Please select a file that exists.", "Filename Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    // Clearing the box leaves the launcher checkbox ticked, so the next save
                    // attempt fails this same test until a file is chosen.
                    txtApplication.Clear();
                    return false;
                }
            }

            //now set the keys
            if (cbEnableLauncher.Checked)
            {
                // The path is stored only while the launcher is enabled; otherwise the previously
                // stored path is left as it is.
                AlarmRegistry.SetApplicationFilename(txtApplication.Text);
            }

            // The checks run in this order and the method returns at the first failure. Setters
            // reached before that point have already run, while AlarmRegistry.Save below has not.
            // When update checking is off, the stored interval is not touched.
            if (checkForUpdatesCheckBox.Checked)
            {
                // SelectedIndex is -1 when no list item is selected, for example after free text
                // is typed into the box.
                if (updateComboBox.SelectedIndex >= 0)
                {
                    AlarmRegistry.SetUpdateOccurrence(updateComboBox.SelectedIndex);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Please choose a value from the dropdown box.", "Invalid Update Interval", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    updateComboBox.Text = "";
                    return false;
                }
            }

            if (fadeMusicCheckBox.Checked)
            {
                if (faderComboBox.SelectedIndex >= 0)
                {
                    // The item position is stored, not its text, so reordering the fader items in
                    // resources changes what the stored numbers mean.
                    AlarmRegistry.SetFadeMusicTime(faderComboBox.SelectedIndex);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Please choose a value from the dropdown box.", "Invalid Fade Time", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    faderComboBox.Text = "";
                    return false;
                }
            }

            // A scratch value shared by the four numeric checks below; each check overwrites it
            // before using it.
            int newValue = 0;

            if (changeBeepFrequencyCheckBox.Checked)
            {
                try
                {
                    // Convert.ToInt32 throws FormatException for empty or non-numeric text and
                    // OverflowException beyond the int range. Those errors and the range failure
                    // below all land in the same catch and message. Example: "120" parses to 120
                    // and is stored if it lies within the Minimum and Maximum bounds, inclusive.
                    newValue = Convert.ToInt32(beepsPerMinuteTextBox.Text);
                    if (newValue < (int)Minimum.BeepsPerMinute || newValue > (int)Maximum.BeepsPerMinute)
                    {
                        // Thrown only to reach the catch block, so a range error gets the same
                        // message and box clearing as a parse error.
                        throw (new Exception());
                    }
                    AlarmRegistry.SetBeepsPerMinute(newValue);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Beeps Per Minute must be 60-300 beeps.", "Invalid Number of Beeps Per Minute", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    beepsPerMinuteTextBox.Clear();
                    return false;
                }
            }

            // Snooze time is checked only while snooze is allowed; while the box is disabled its
            // text is neither validated nor stored.
            if (allowSnoozeCheckBox.Checked)
            {
                try
                {
                    newValue = Convert.ToInt32(snoozeTimeTextBox.Text);
                    if (newValue < (int)Minimum.SnoozeTime || newValue > (int)Maximum.SnoozeTime)
                    {
                        throw (new Exception());
                    }
                    AlarmRegistry.SetSnoozeTime(newValue);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Snooze Time must be 2-60 minutes.", "Invalid Snooze Time", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    snoozeTimeTextBox.Clear();
                    return false;
                }
            }

            // The count box is off while auto snooze is unticked, infinite or snooze is off.
            if (maxAutoSnoozesTextBox.Enabled)
            {
                try
                {
                    // The text is parsed here and again in the setter call below; both give the
                    // same number, since the text cannot change in between.
                    newValue = Convert.ToInt32(maxAutoSnoozesTextBox.Text);
                    if (newValue < (int)Minimum.MaxAutoSnoozes || newValue > (int)Maximum.MaxAutoSnoozes)
                    {
                        throw (new Exception());
                    }
                    AlarmRegistry.SetMaxAutoSnoozes(Convert.ToInt32(maxAutoSnoozesTextBox.Text));
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Max Auto Snoozes must be 1-9 snoozes.", "Invalid Number of Auto Snoozes", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    maxAutoSnoozesTextBox.Clear();
                    return false;
                }
            }

            if (changeOpacityCheckBox.Checked)
            {
                try
                {
                    // Opacity is entered as a whole number, a percentage according to the error
                    // message; for example "85" is stored as 85.
                    newValue = Convert.ToInt32(opacityTextBox.Text);
                    if (newValue < (int)Minimum.WindowOpacity || newValue > (int)Maximum.WindowOpacity)
                    {
                        throw (new Exception());
                    }
                    AlarmRegistry.SetWindowOpacity(Convert.ToInt32(opacityTextBox.Text));
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Opacity must be 10-100 percent.", "Invalid Opacity", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    opacityTextBox.Clear();
                    return false;
                }
            }

            // The plain flags are written only after every validated field has passed, so a
            // rejected number returns before any of these setters run.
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
            AlarmRegistry.SetUseApplicationLauncher(cbEnableLauncher.Checked);
            AlarmRegistry.SetRetainFocus(cbRetainFocus.Checked);
            AlarmRegistry.SetFocusAlarmTime(ckbFocusAlarmTime.Checked);

            // This line is reached only when every check has passed; Save_Click closes the form
            // after it.
            AlarmRegistry.Save();

            return true;
        }

        /// <summary>
        /// Each _Changed handler forwards the new Checked value to its Toggle_ helper, so user
        /// clicks and Populate share one set of enable and grey rules.
        /// </summary>
        private void AllowAutoSnooze_Changed(object sender, System.EventArgs e)
        {
            Toggle_AllowAutoSnooze(allowAutoSnoozeCheckBox.Checked);
        }

        private void AllowInfiniteAutoSnooze_Changed(object sender, System.EventArgs e)
        {
            Toggle_AllowInfiniteAutoSnooze(allowInfiniteAutoSnoozeCheckBox.Checked);
        }

        private void AllowSnooze_Changed(object sender, System.EventArgs e)
        {
            Toggle_AllowSnooze(allowSnoozeCheckBox.Checked);
        }

        /// <summary>
        /// Closes without calling SaveSettings, so no setter runs; Options_FormClosed then disposes
        /// the form.
        /// </summary>
        private void Cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ChangeBeepFrequency_Changed(object sender, System.EventArgs e)
        {
            Toggle_ChangeBeepFrequency(changeBeepFrequencyCheckBox.Checked);
        }

        private void ChangeOpacity_Changed(object sender, System.EventArgs e)
        {
            Toggle_ChangeOpacity(changeOpacityCheckBox.Checked);
        }

        private void CheckForUpdates_Changed(object sender, System.EventArgs e)
        {
            updateComboBox.Enabled = checkForUpdatesCheckBox.Checked;
        }

        private void FadeMusic_Changed(object sender, System.EventArgs e)
        {
            faderComboBox.Enabled = fadeMusicCheckBox.Checked;
        }

        private void Save_Click(object sender, System.EventArgs e)
        {
            // After a failed save the form stays open, with the offending box cleared for the user
            // to enter a new value.
            if (SaveSettings())
            {
                this.Close();
            }
            else
            {
                AlarmRegistry.Load();   //reset the reg in case something bad was written
            }
        }

        private void SetDefaults_Click(object sender, System.EventArgs e)
        {
            // Nothing changes unless the user answers Yes. Populate then refreshes every control
            // from the restored values, including the restricted-user layout.
            if (System.Windows.Forms.MessageBox.Show("All settings will be restored to their defaults.  This process will erase all current settings.\n\nDo you wish to continue?", "Warning...", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                AlarmRegistry.SetDefaults();
                Populate();
            }
        }

        private void Suggest_Clicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Opens the system's default mail handler through a mailto URI whose subject includes
            // the application version, then closes the dialog without saving.
            Process.Start("mailto:feedback@mail.example?Subject=Alarm " + Resources.AppVersion + " Suggestion");
            this.Close();
        }

        /// <summary>
        /// Resulting states: with auto snooze off, the infinite, reset and count boxes are all
        /// disabled and the label is gray. With auto snooze on and infinite ticked, the infinite
        /// box is enabled, the reset and count boxes are disabled, and the label is gray. With auto
        /// snooze on and infinite unticked, all three are enabled and the label is black.
        /// </summary>
        private void Toggle_AllowAutoSnooze(bool isOn)
        {
            allowInfiniteAutoSnoozeCheckBox.Enabled = isOn;
            resetAutoSnoozeCheckBox.Enabled = isOn && !allowInfiniteAutoSnoozeCheckBox.Checked;

            if (isOn)
            {
                maxAutoSnoozesTextBox.Enabled   = !allowInfiniteAutoSnoozeCheckBox.Checked;
                maxAutoSnoozeLabel.ForeColor    = System.Drawing.Color.Black;

                if (allowInfiniteAutoSnoozeCheckBox.Checked)
                {
                    maxAutoSnoozeLabel.ForeColor = System.Drawing.Color.Gray;
                }
                else
                {
                    maxAutoSnoozeLabel.ForeColor    = System.Drawing.Color.Black;
                }
            }
            else
            {
                maxAutoSnoozeLabel.ForeColor    = System.Drawing.Color.Gray;
                maxAutoSnoozesTextBox.Enabled   = false;
            }
        }

        /// <summary>
        /// This acts only while auto snooze is ticked; otherwise Toggle_AllowAutoSnooze has already
        /// disabled the count and reset boxes, and they are left alone.
        /// </summary>
        private void Toggle_AllowInfiniteAutoSnooze(bool isOn)
        {
            if (allowAutoSnoozeCheckBox.Checked)
            {
                maxAutoSnoozesTextBox.Enabled = !isOn;
                resetAutoSnoozeCheckBox.Enabled = !isOn;

                if (!maxAutoSnoozesTextBox.Enabled)
                {
                    maxAutoSnoozeLabel.ForeColor = System.Drawing.Color.Gray;
                }
                else
                {
                    maxAutoSnoozeLabel.ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// Switching snooze off cascades downward: the auto-snooze box is disabled and
        /// Toggle_AllowAutoSnooze(false) disables everything beneath it. Switching snooze on
        /// restores those controls from the auto-snooze box's Checked value, which is kept while
        /// the box is disabled.
        /// </summary>
        private void Toggle_AllowSnooze(bool isOn)
        {
            snoozeTimeTextBox.Enabled = isOn;

            if (isOn)
            {
                snoozeTimeLabel.ForeColor       = System.Drawing.Color.Black;
                allowAutoSnoozeCheckBox.Enabled = true;
                Toggle_AllowAutoSnooze(allowAutoSnoozeCheckBox.Checked);
            }
            else
            {
                snoozeTimeLabel.ForeColor       = System.Drawing.Color.Gray;
                allowAutoSnoozeCheckBox.Enabled = false;
                Toggle_AllowAutoSnooze(false);
            }
        }

        /// <summary>
        /// Greys the label together with the disabled box; SaveSettings skips this value while the
        /// checkbox is unticked, and Toggle_ChangeOpacity below follows the same pattern.
        /// </summary>
        private void Toggle_ChangeBeepFrequency(bool isOn)
        {
            beepsPerMinuteTextBox.Enabled = isOn;
            beepFrequencyLabel.ForeColor = isOn ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
        }

        private void Toggle_ChangeOpacity(bool isOn)
        {
            opacityTextBox.Enabled = isOn;
            opacityLabel.ForeColor = isOn ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
        }

        /// <summary>
        /// Keeps the path box and the browse button usable only while the launcher is enabled, the
        /// same rule Populate applies.
        /// </summary>
        private void cbEnableLauncher_CheckedChanged(object sender, EventArgs e)
        {
            txtApplication.Enabled  = this.cbEnableLauncher.Checked;
            btnBrowse.Enabled       = this.cbEnableLauncher.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The using block disposes the file dialog after it closes, whichever button is
            // pressed.
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                // The filter only limits what the dialog lists; SaveSettings still checks the
                // suffix and existence itself, because the path box can also be typed into.
                openFileDialog.Filter = "Executable Files (*.exe)|*.exe";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // If the file does not exist, the current path text is left unchanged and
                    // nothing is stored.
                    if (!File.Exists(openFileDialog.FileName))
                    {
                        System.Windows.Forms.MessageBox.Show("Invalid File.  Please select another application.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }

                    //valid app.  Save it
                    txtApplication.Text = openFileDialog.FileName;
                }
            }
        }
    }
}
