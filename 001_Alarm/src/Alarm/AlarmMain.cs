/*
 * Runs a single 12-hour alarm clock in a Windows Forms window with a tray icon and three menus
 * that share the same click handlers. A 390 ms timer reads the current time into one Clock and
 * drives a four-state machine held in AlarmState (NotSet, Set, GoingOff, TurnedOff), comparing the
 * current time with a second Clock that holds the alarm time. The state decides whether a playlist
 * song plays through the Media object or a beep timer sounds. User actions such as Set, Snooze,
 * Turn Off, Reset and quick alarms only change the alarm Clock and AlarmState; the next tick acts
 * on them. Settings come from AlarmRegistry before ApplyOptions runs, the alarm time is kept as
 * text in the registry value "Saved Time", and the playlist is loaded from and saved to the user's
 * application data folder, while a background thread started at load may offer an update and close
 * the window through Invoke.
 */
using System;
using System.Windows.Forms;
using Alarm.Core;

namespace Alarm
{
	/// <summary>
	/// This class controls the main window of the alarm.
	/// This window has a few textboxes to get information
	/// about the time the alarm should sound, and the
	/// main menu.
	/// </summary>
	public class AlarmMain : System.Windows.Forms.Form
	{
        #region"Variable Declarations."

        #region"Tray Balloon Shown?"
        //Stores if the tray balloon has already been announced.
        private bool balloonShown;
        #endregion

        #region"Test Volume Variables"

        //The number of loops that have been gone through for a
         //Max Volume Test.
        private int testVolCounter;

        #endregion

        #region"Auto Snooze Variables"

        //The number of auto-snoozes used.
        private int autoSnoozesUsed;

        #endregion

        #region"Update Check Variables"

        //Holds a thread that checks for updates
        public static System.Threading.Thread updater;

        //A public variable to note when the patch should be applied, if needed.
        public static bool patchToApply = false;

        #endregion

        #region"State Variable"

        //The state of the alarm clock
        private Alarm.Enums.State AlarmState;

        #endregion

        //Components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem turnOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// Double-clicking the icon or clicking its balloon restores the window; its hover text is
        /// rewritten on every state-checker tick to show the alarm state, and Main_FormClosed hides
        /// it before the form is disposed.
        /// </summary>
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.Label bigLabelTitleLabel;
        private System.Windows.Forms.Label bigTimeLabel;
        private System.Windows.Forms.Label smallTimeLabel;
        /// <summary>
        /// The hour, minute and AM/PM boxes accept typed text as well as list picks, so Set_Click
        /// parses and range-checks their text rather than relying on the list items; UpdateMainGUI
        /// locks them while an alarm is set.
        /// </summary>
        private System.Windows.Forms.ComboBox alarmHourComboBox;
        private System.Windows.Forms.ComboBox alarmMinuteComboBox;
        private System.Windows.Forms.ComboBox alarmAMPMComboBox;
        private System.Windows.Forms.Button setButton;
        private System.Windows.Forms.ContextMenuStrip trayRightClickMenu;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem turnOffToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        /// <summary>
        /// Ticks every 500 ms while a Max Volume Test runs; other code reads testVolume.Enabled as
        /// the "test in progress" flag, e.g. the NotSet and TurnedOff cases of StateChecker_Run
        /// leave the music alone while it is on.
        /// </summary>
        private System.Windows.Forms.Timer testVolume;
        /// <summary>
        /// The only timer enabled from the start; each 390 ms tick refreshes the current time and
        /// runs StateChecker_Run, so a change to AlarmState made by a click is acted on within
        /// about 0.4 s.
        /// </summary>
        private System.Windows.Forms.Timer stateChecker;
        private System.Windows.Forms.ContextMenuStrip mainWindowRightClickMenu;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem turnOffToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem testVolumeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem testVolumeToolStripMenuItem2;
        /// <summary>
        /// Sounds one Console.Beep per tick while enabled; ApplyOptions sets its interval to 60000
        /// / beeps per minute, so 100 beeps per minute gives the designer default of 600 ms.
        /// </summary>
        private System.Windows.Forms.Timer beeper;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem restartSongToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartSongToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem restartSongToolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newAlarmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playlistEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeThemeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem testVolumeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem pluginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem getPluginsToolStripMenuItem;
        /// <summary>
        /// Stays hidden until the GoingOff case of StateChecker_Run finds a morning reminder
        /// enabled with non-empty text; the NotSet case hides it again.
        /// </summary>
        private System.Windows.Forms.LinkLabel morningReminderLinkLabel;
        private System.Windows.Forms.ToolStripMenuItem newSongToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newSongToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem newSongToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem changeThemeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem playlistEditorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem quickAlarmToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem hourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportABugToolStripMenuItem;

        #endregion

        #region"Component Designer Junk"

        #region"Dispose Method"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the timers, tray icon and context menus that
            // InitializeComponent created with it; Main_FormClosed reaches this override through
            // base.Dispose(), which calls Dispose(true).
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region"InitializeComponent"
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turnOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.newSongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartSongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.playlistEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testVolumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.quickAlarmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minutesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minutesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.minutesToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.minutesToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.minutesToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.hourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.pluginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getPluginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportABugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.resetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.turnOffToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.newSongToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.restartSongToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.testVolumeToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.changeThemeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.playlistEditorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.newAlarmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bigLabelTitleLabel = new System.Windows.Forms.Label();
            this.bigTimeLabel = new System.Windows.Forms.Label();
            this.smallTimeLabel = new System.Windows.Forms.Label();
            this.alarmHourComboBox = new System.Windows.Forms.ComboBox();
            this.alarmMinuteComboBox = new System.Windows.Forms.ComboBox();
            this.alarmAMPMComboBox = new System.Windows.Forms.ComboBox();
            this.setButton = new System.Windows.Forms.Button();
            this.testVolume = new System.Windows.Forms.Timer(this.components);
            this.stateChecker = new System.Windows.Forms.Timer(this.components);
            this.mainWindowRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.turnOffToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.newSongToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.restartSongToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.testVolumeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.beeper = new System.Windows.Forms.Timer(this.components);
            this.morningReminderLinkLabel = new System.Windows.Forms.LinkLabel();
            this.menuStrip1.SuspendLayout();
            this.trayRightClickMenu.SuspendLayout();
            this.mainWindowRightClickMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(235, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripSeparator14,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.New_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(95, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.Exit_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.turnOffToolStripMenuItem,
            this.toolStripSeparator7,
            this.newSongToolStripMenuItem,
            this.restartSongToolStripMenuItem,
            this.toolStripSeparator1,
            this.playlistEditorToolStripMenuItem,
            this.changeThemeToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.Reset_Click);
            // 
            // turnOffToolStripMenuItem
            // 
            this.turnOffToolStripMenuItem.Name = "turnOffToolStripMenuItem";
            this.turnOffToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.turnOffToolStripMenuItem.Text = "Turn Off";
            this.turnOffToolStripMenuItem.Click += new System.EventHandler(this.TurnOff_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(180, 6);
            // 
            // newSongToolStripMenuItem
            // 
            this.newSongToolStripMenuItem.Name = "newSongToolStripMenuItem";
            this.newSongToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.newSongToolStripMenuItem.Text = "New Song";
            this.newSongToolStripMenuItem.Click += new System.EventHandler(this.NewSong_Click);
            // 
            // restartSongToolStripMenuItem
            // 
            this.restartSongToolStripMenuItem.Name = "restartSongToolStripMenuItem";
            this.restartSongToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.restartSongToolStripMenuItem.Text = "Restart Current Song";
            this.restartSongToolStripMenuItem.Click += new System.EventHandler(this.RestartCurrentSong_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // playlistEditorToolStripMenuItem
            // 
            this.playlistEditorToolStripMenuItem.Name = "playlistEditorToolStripMenuItem";
            this.playlistEditorToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.playlistEditorToolStripMenuItem.Text = "Playlist Editor";
            this.playlistEditorToolStripMenuItem.Click += new System.EventHandler(this.PlaylistEditor_Click);
            // 
            // changeThemeToolStripMenuItem
            // 
            this.changeThemeToolStripMenuItem.Name = "changeThemeToolStripMenuItem";
            this.changeThemeToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.changeThemeToolStripMenuItem.Text = "Change Theme";
            this.changeThemeToolStripMenuItem.Click += new System.EventHandler(this.ChangeTheme_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testVolumeToolStripMenuItem,
            this.toolStripSeparator13,
            this.quickAlarmToolStripMenuItem,
            this.toolStripSeparator6,
            this.pluginsToolStripMenuItem,
            this.optionsToolStripMenuItem3});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // testVolumeToolStripMenuItem
            // 
            this.testVolumeToolStripMenuItem.Name = "testVolumeToolStripMenuItem";
            this.testVolumeToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.testVolumeToolStripMenuItem.Text = "Test Max Volume";
            this.testVolumeToolStripMenuItem.Click += new System.EventHandler(this.TestVolume_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(162, 6);
            // 
            // quickAlarmToolStripMenuItem
            // 
            this.quickAlarmToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.minutesToolStripMenuItem,
            this.minutesToolStripMenuItem1,
            this.minutesToolStripMenuItem2,
            this.minutesToolStripMenuItem3,
            this.minutesToolStripMenuItem4,
            this.hourToolStripMenuItem});
            this.quickAlarmToolStripMenuItem.Name = "quickAlarmToolStripMenuItem";
            this.quickAlarmToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.quickAlarmToolStripMenuItem.Text = "Quick Alarm";
            // 
            // minutesToolStripMenuItem
            // 
            this.minutesToolStripMenuItem.Name = "minutesToolStripMenuItem";
            this.minutesToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.minutesToolStripMenuItem.Text = "10 minutes";
            this.minutesToolStripMenuItem.Click += new System.EventHandler(this.QuickAlarmTenMinutes_Click);
            // 
            // minutesToolStripMenuItem1
            // 
            this.minutesToolStripMenuItem1.Name = "minutesToolStripMenuItem1";
            this.minutesToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.minutesToolStripMenuItem1.Text = "15 minutes";
            this.minutesToolStripMenuItem1.Click += new System.EventHandler(this.QuickAlarmFifteenMinutes_Click);
            // 
            // minutesToolStripMenuItem2
            // 
            this.minutesToolStripMenuItem2.Name = "minutesToolStripMenuItem2";
            this.minutesToolStripMenuItem2.Size = new System.Drawing.Size(132, 22);
            this.minutesToolStripMenuItem2.Text = "20 minutes";
            this.minutesToolStripMenuItem2.Click += new System.EventHandler(this.QuickAlarmTwentyMinutes_Click);
            // 
            // minutesToolStripMenuItem3
            // 
            this.minutesToolStripMenuItem3.Name = "minutesToolStripMenuItem3";
            this.minutesToolStripMenuItem3.Size = new System.Drawing.Size(132, 22);
            this.minutesToolStripMenuItem3.Text = "30 minutes";
            this.minutesToolStripMenuItem3.Click += new System.EventHandler(this.QuickAlarmThirtyMinutes_Click);
            // 
            // minutesToolStripMenuItem4
            // 
            this.minutesToolStripMenuItem4.Name = "minutesToolStripMenuItem4";
            this.minutesToolStripMenuItem4.Size = new System.Drawing.Size(132, 22);
            this.minutesToolStripMenuItem4.Text = "45 minutes";
            this.minutesToolStripMenuItem4.Click += new System.EventHandler(this.QuickAlarmFortyFiveMinutes_Click);
            // 
            // hourToolStripMenuItem
            // 
            this.hourToolStripMenuItem.Name = "hourToolStripMenuItem";
            this.hourToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.hourToolStripMenuItem.Text = "1 hour";
            this.hourToolStripMenuItem.Click += new System.EventHandler(this.QuickAlarmOneHour_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(162, 6);
            // 
            // pluginsToolStripMenuItem
            // 
            this.pluginsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getPluginsToolStripMenuItem,
            this.toolStripSeparator12});
            this.pluginsToolStripMenuItem.Name = "pluginsToolStripMenuItem";
            this.pluginsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.pluginsToolStripMenuItem.Text = "Plugins";
            // 
            // getPluginsToolStripMenuItem
            // 
            this.getPluginsToolStripMenuItem.Name = "getPluginsToolStripMenuItem";
            this.getPluginsToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.getPluginsToolStripMenuItem.Text = "Get New Plugins";
            this.getPluginsToolStripMenuItem.Click += new System.EventHandler(this.GetPlugins_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(158, 6);
            // 
            // optionsToolStripMenuItem3
            // 
            this.optionsToolStripMenuItem3.Name = "optionsToolStripMenuItem3";
            this.optionsToolStripMenuItem3.Size = new System.Drawing.Size(165, 22);
            this.optionsToolStripMenuItem3.Text = "Options";
            this.optionsToolStripMenuItem3.Click += new System.EventHandler(this.Options_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem,
            this.reportABugToolStripMenuItem,
            this.toolStripSeparator10,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates...";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdates_Click);
            // 
            // reportABugToolStripMenuItem
            // 
            this.reportABugToolStripMenuItem.Name = "reportABugToolStripMenuItem";
            this.reportABugToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.reportABugToolStripMenuItem.Text = "Report a Bug";
            this.reportABugToolStripMenuItem.Click += new System.EventHandler(this.reportABugToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(177, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.About_Click);
            // 
            // trayIcon
            // 
            this.trayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.trayIcon.ContextMenuStrip = this.trayRightClickMenu;
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "Alarm";
            this.trayIcon.Visible = true;
            this.trayIcon.BalloonTipClicked += new System.EventHandler(this.TrayIcon_BalloonTipClicked);
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_DoubleClick);
            // 
            // trayRightClickMenu
            // 
            this.trayRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.toolStripSeparator2,
            this.resetToolStripMenuItem1,
            this.turnOffToolStripMenuItem1,
            this.toolStripSeparator4,
            this.newSongToolStripMenuItem2,
            this.restartSongToolStripMenuItem2,
            this.testVolumeToolStripMenuItem2,
            this.toolStripSeparator9,
            this.aboutToolStripMenuItem1,
            this.changeThemeToolStripMenuItem1,
            this.optionsToolStripMenuItem1,
            this.playlistEditorToolStripMenuItem1,
            this.toolStripSeparator3,
            this.newAlarmToolStripMenuItem,
            this.exitToolStripMenuItem1});
            this.trayRightClickMenu.Name = "trayRightClickMenu";
            this.trayRightClickMenu.Size = new System.Drawing.Size(184, 292);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.Restore_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(180, 6);
            // 
            // resetToolStripMenuItem1
            // 
            this.resetToolStripMenuItem1.Name = "resetToolStripMenuItem1";
            this.resetToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.resetToolStripMenuItem1.Text = "Reset";
            this.resetToolStripMenuItem1.Click += new System.EventHandler(this.Reset_Click);
            // 
            // turnOffToolStripMenuItem1
            // 
            this.turnOffToolStripMenuItem1.Name = "turnOffToolStripMenuItem1";
            this.turnOffToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.turnOffToolStripMenuItem1.Text = "Turn Off";
            this.turnOffToolStripMenuItem1.Click += new System.EventHandler(this.TurnOff_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(180, 6);
            // 
            // newSongToolStripMenuItem2
            // 
            this.newSongToolStripMenuItem2.Name = "newSongToolStripMenuItem2";
            this.newSongToolStripMenuItem2.Size = new System.Drawing.Size(183, 22);
            this.newSongToolStripMenuItem2.Text = "New Song";
            this.newSongToolStripMenuItem2.Click += new System.EventHandler(this.NewSong_Click);
            // 
            // restartSongToolStripMenuItem2
            // 
            this.restartSongToolStripMenuItem2.Name = "restartSongToolStripMenuItem2";
            this.restartSongToolStripMenuItem2.Size = new System.Drawing.Size(183, 22);
            this.restartSongToolStripMenuItem2.Text = "Restart Current Song";
            this.restartSongToolStripMenuItem2.Click += new System.EventHandler(this.RestartCurrentSong_Click);
            // 
            // testVolumeToolStripMenuItem2
            // 
            this.testVolumeToolStripMenuItem2.Name = "testVolumeToolStripMenuItem2";
            this.testVolumeToolStripMenuItem2.Size = new System.Drawing.Size(183, 22);
            this.testVolumeToolStripMenuItem2.Text = "Test Max Volume";
            this.testVolumeToolStripMenuItem2.Click += new System.EventHandler(this.TestVolume_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(180, 6);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.About_Click);
            // 
            // changeThemeToolStripMenuItem1
            // 
            this.changeThemeToolStripMenuItem1.Name = "changeThemeToolStripMenuItem1";
            this.changeThemeToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.changeThemeToolStripMenuItem1.Text = "Change Theme";
            this.changeThemeToolStripMenuItem1.Click += new System.EventHandler(this.ChangeTheme_Click);
            // 
            // optionsToolStripMenuItem1
            // 
            this.optionsToolStripMenuItem1.Name = "optionsToolStripMenuItem1";
            this.optionsToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.optionsToolStripMenuItem1.Text = "Options";
            this.optionsToolStripMenuItem1.Click += new System.EventHandler(this.Options_Click);
            // 
            // playlistEditorToolStripMenuItem1
            // 
            this.playlistEditorToolStripMenuItem1.Name = "playlistEditorToolStripMenuItem1";
            this.playlistEditorToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.playlistEditorToolStripMenuItem1.Text = "Playlist Editor";
            this.playlistEditorToolStripMenuItem1.Click += new System.EventHandler(this.PlaylistEditor_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(180, 6);
            // 
            // newAlarmToolStripMenuItem
            // 
            this.newAlarmToolStripMenuItem.Name = "newAlarmToolStripMenuItem";
            this.newAlarmToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.newAlarmToolStripMenuItem.Text = "New";
            this.newAlarmToolStripMenuItem.Click += new System.EventHandler(this.New_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.Exit_Click);
            // 
            // bigLabelTitleLabel
            // 
            this.bigLabelTitleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bigLabelTitleLabel.ForeColor = System.Drawing.Color.Black;
            this.bigLabelTitleLabel.Location = new System.Drawing.Point(12, 31);
            this.bigLabelTitleLabel.Name = "bigLabelTitleLabel";
            this.bigLabelTitleLabel.Size = new System.Drawing.Size(211, 15);
            this.bigLabelTitleLabel.TabIndex = 1;
            this.bigLabelTitleLabel.Text = "Current Time";
            this.bigLabelTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bigTimeLabel
            // 
            this.bigTimeLabel.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bigTimeLabel.ForeColor = System.Drawing.Color.Navy;
            this.bigTimeLabel.Location = new System.Drawing.Point(12, 44);
            this.bigTimeLabel.Name = "bigTimeLabel";
            this.bigTimeLabel.Size = new System.Drawing.Size(211, 43);
            this.bigTimeLabel.TabIndex = 2;
            this.bigTimeLabel.Text = "12:00 AM";
            this.bigTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // smallTimeLabel
            // 
            this.smallTimeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.smallTimeLabel.ForeColor = System.Drawing.Color.Black;
            this.smallTimeLabel.Location = new System.Drawing.Point(12, 91);
            this.smallTimeLabel.Name = "smallTimeLabel";
            this.smallTimeLabel.Size = new System.Drawing.Size(211, 15);
            this.smallTimeLabel.TabIndex = 3;
            this.smallTimeLabel.Text = "The Alarm is Not Currently Set.";
            this.smallTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // alarmHourComboBox
            // 
            this.alarmHourComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alarmHourComboBox.FormattingEnabled = true;
            this.alarmHourComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.alarmHourComboBox.Location = new System.Drawing.Point(13, 116);
            this.alarmHourComboBox.MaxDropDownItems = 12;
            this.alarmHourComboBox.MaxLength = 2;
            this.alarmHourComboBox.Name = "alarmHourComboBox";
            this.alarmHourComboBox.Size = new System.Drawing.Size(40, 21);
            this.alarmHourComboBox.TabIndex = 4;
            // 
            // alarmMinuteComboBox
            // 
            this.alarmMinuteComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alarmMinuteComboBox.FormattingEnabled = true;
            this.alarmMinuteComboBox.Items.AddRange(new object[] {
            "00",
            "15",
            "30",
            "45"});
            this.alarmMinuteComboBox.Location = new System.Drawing.Point(59, 116);
            this.alarmMinuteComboBox.MaxDropDownItems = 12;
            this.alarmMinuteComboBox.MaxLength = 2;
            this.alarmMinuteComboBox.Name = "alarmMinuteComboBox";
            this.alarmMinuteComboBox.Size = new System.Drawing.Size(40, 21);
            this.alarmMinuteComboBox.TabIndex = 5;
            // 
            // alarmAMPMComboBox
            // 
            this.alarmAMPMComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.alarmAMPMComboBox.FormattingEnabled = true;
            this.alarmAMPMComboBox.Items.AddRange(new object[] {
            "AM",
            "PM"});
            this.alarmAMPMComboBox.Location = new System.Drawing.Point(105, 116);
            this.alarmAMPMComboBox.MaxDropDownItems = 2;
            this.alarmAMPMComboBox.MaxLength = 2;
            this.alarmAMPMComboBox.Name = "alarmAMPMComboBox";
            this.alarmAMPMComboBox.Size = new System.Drawing.Size(40, 21);
            this.alarmAMPMComboBox.TabIndex = 6;
            this.alarmAMPMComboBox.Text = "AM";
            // 
            // setButton
            // 
            this.setButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setButton.ForeColor = System.Drawing.Color.Black;
            this.setButton.Location = new System.Drawing.Point(151, 114);
            this.setButton.Name = "setButton";
            this.setButton.Size = new System.Drawing.Size(75, 23);
            this.setButton.TabIndex = 7;
            this.setButton.Text = "Set";
            this.setButton.UseVisualStyleBackColor = true;
            this.setButton.Click += new System.EventHandler(this.Set_Click);
            // 
            // testVolume
            // 
            this.testVolume.Interval = 500;
            this.testVolume.Tick += new System.EventHandler(this.TestVolume_Run);
            // 
            // stateChecker
            // 
            this.stateChecker.Enabled = true;
            this.stateChecker.Interval = 390;
            this.stateChecker.Tick += new System.EventHandler(this.StateChecker_Run);
            // 
            // mainWindowRightClickMenu
            // 
            this.mainWindowRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem2,
            this.turnOffToolStripMenuItem2,
            this.toolStripSeparator8,
            this.newSongToolStripMenuItem1,
            this.restartSongToolStripMenuItem1,
            this.toolStripSeparator5,
            this.testVolumeToolStripMenuItem1});
            this.mainWindowRightClickMenu.Name = "mainWindowRightClickMenu";
            this.mainWindowRightClickMenu.Size = new System.Drawing.Size(184, 126);
            // 
            // resetToolStripMenuItem2
            // 
            this.resetToolStripMenuItem2.Name = "resetToolStripMenuItem2";
            this.resetToolStripMenuItem2.Size = new System.Drawing.Size(183, 22);
            this.resetToolStripMenuItem2.Text = "Reset";
            this.resetToolStripMenuItem2.Click += new System.EventHandler(this.Reset_Click);
            // 
            // turnOffToolStripMenuItem2
            // 
            this.turnOffToolStripMenuItem2.Name = "turnOffToolStripMenuItem2";
            this.turnOffToolStripMenuItem2.Size = new System.Drawing.Size(183, 22);
            this.turnOffToolStripMenuItem2.Text = "Turn Off";
            this.turnOffToolStripMenuItem2.Click += new System.EventHandler(this.TurnOff_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(180, 6);
            // 
            // newSongToolStripMenuItem1
            // 
            this.newSongToolStripMenuItem1.Name = "newSongToolStripMenuItem1";
            this.newSongToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.newSongToolStripMenuItem1.Text = "New Song";
            this.newSongToolStripMenuItem1.Click += new System.EventHandler(this.NewSong_Click);
            // 
            // restartSongToolStripMenuItem1
            // 
            this.restartSongToolStripMenuItem1.Name = "restartSongToolStripMenuItem1";
            this.restartSongToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.restartSongToolStripMenuItem1.Text = "Restart Current Song";
            this.restartSongToolStripMenuItem1.Click += new System.EventHandler(this.RestartCurrentSong_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(180, 6);
            // 
            // testVolumeToolStripMenuItem1
            // 
            this.testVolumeToolStripMenuItem1.Name = "testVolumeToolStripMenuItem1";
            this.testVolumeToolStripMenuItem1.Size = new System.Drawing.Size(183, 22);
            this.testVolumeToolStripMenuItem1.Text = "Test Max Volume";
            this.testVolumeToolStripMenuItem1.Click += new System.EventHandler(this.TestVolume_Click);
            // 
            // beeper
            // 
            this.beeper.Interval = 600;
            this.beeper.Tick += new System.EventHandler(this.Beeper_Run);
            // 
            // morningReminderLinkLabel
            // 
            this.morningReminderLinkLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.morningReminderLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.morningReminderLinkLabel.Location = new System.Drawing.Point(12, 140);
            this.morningReminderLinkLabel.Name = "morningReminderLinkLabel";
            this.morningReminderLinkLabel.Size = new System.Drawing.Size(214, 19);
            this.morningReminderLinkLabel.TabIndex = 8;
            this.morningReminderLinkLabel.TabStop = true;
            this.morningReminderLinkLabel.Text = "You have a morning reminder.";
            this.morningReminderLinkLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.morningReminderLinkLabel.Visible = false;
            this.morningReminderLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.MorningReminderAlert_LinkClicked);
            // 
            // AlarmMain
            // 
            this.AcceptButton = this.setButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(235, 158);
            this.ContextMenuStrip = this.mainWindowRightClickMenu;
            this.Controls.Add(this.morningReminderLinkLabel);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.bigTimeLabel);
            this.Controls.Add(this.alarmHourComboBox);
            this.Controls.Add(this.setButton);
            this.Controls.Add(this.alarmMinuteComboBox);
            this.Controls.Add(this.smallTimeLabel);
            this.Controls.Add(this.bigLabelTitleLabel);
            this.Controls.Add(this.alarmAMPMComboBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(245, 175);
            this.Name = "AlarmMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Alarm";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.trayRightClickMenu.ResumeLayout(false);
            this.mainWindowRightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion

		#region"Clock Variables"

        //Is the current time.
		private Alarm.Core.Clock time = new Alarm.Core.Clock();

        //Is the clock we want the alarm to go off at.
		private Alarm.Core.Clock alarm = new Alarm.Core.Clock();

		#endregion

		//Media Player
		private Alarm.Core.Media media = new Alarm.Core.Media();

		/// <summary>
		/// Initializes the main window.
		/// </summary>
		public AlarmMain(bool startedInTray)
		{
			//This is some code already implemented.
			InitializeComponent();

            //Is this Windows XP or later?
            if (((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1))
                || (Environment.OSVersion.Version.Major >= 6))
            {
			    //Update the current time.
			    this.time.Update();

                //Setup the Gui.
			    this.bigTimeLabel.Text = this.time.ToString();

                //Read the settings in the registry.
                AlarmRegistry.Load();

                //Set the visibility of the window.
                balloonShown = startedInTray;
			    // balloonShown was set to startedInTray just above, so a tray start hides the
			    // window here (calledFromTray true forces the minimize whatever the
			    // minimize-to-tray setting says) without popping the "minimized" balloon; a normal
			    // start shows the window.
			    this.ShowAlarm(!startedInTray, true);

                //Default the AM/PM combo box to AM.
                this.alarmAMPMComboBox.SelectedIndex = 0;

                //Setup the settings folder, if it doesn't exist already.
                CreateAppDataFolders();

                //If the playlist is in the same directory, move it to the next version's directory.
                RecoverPlaylist();

                //Load the playlist on startup.
                Alarm.Core.Playlist.Load(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm\\alrm.playlist");

				//Apply the options.
				this.ApplyOptions();

				//Does the user want to load the last saved alarm time?
				if (AlarmRegistry.GetRestoreLastTime())
				{
					// LoadAlarmTime parses the saved registry text and, if it is valid, moves
					// AlarmState to Set and locks the inputs; on any failure the alarm simply
					// stays NotSet without a message.
					this.LoadAlarmTime();
				}

                //Do we need to disable the songs stuff?
                if (Alarm.Core.Playlist.Songs.Count == 0)
                {
                    // With an empty playlist the New Song and Restart items are greyed out; each
                    // chained assignment gives the same value to the main menu, main-window
                    // context menu and tray menu copies.
                    this.restartSongToolStripMenuItem.Enabled = this.restartSongToolStripMenuItem1.Enabled = this.restartSongToolStripMenuItem2.Enabled = false;
                    this.newSongToolStripMenuItem.Enabled = this.newSongToolStripMenuItem1.Enabled = this.newSongToolStripMenuItem2.Enabled = false;
                }

                //Re-enable the buttons.
                else
                {
                    this.restartSongToolStripMenuItem.Enabled = this.restartSongToolStripMenuItem1.Enabled = this.restartSongToolStripMenuItem2.Enabled = true;
                    this.newSongToolStripMenuItem.Enabled = this.newSongToolStripMenuItem1.Enabled = this.newSongToolStripMenuItem2.Enabled = true;
                    // A song is opened but not played up front, so Restart Current Song, New Song
                    // and the volume test have something loaded; the randomize setting decides
                    // which item GetNextItem returns.
                    if (media.IsOpen() == false)
                        media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));
                }

                //Remove the plugins menu.
                this.pluginsToolStripMenuItem.Visible = false;
			}
        }

        #region"Recover Playlist"

        /// <summary>
        /// If the playlist is located in the same directory, this will move it
        /// to the userdata directory.
        /// </summary>
        private void RecoverPlaylist()
        {
            // Runs after CreateAppDataFolders in the constructor, so the Alarm folder normally
            // exists when the copy targets it. File.Copy without an overwrite flag throws if the
            // destination already exists; the catch then swallows that and the playlist next to
            // the executable stays where it is.
            try
            {
                if (System.IO.File.Exists(Application.StartupPath + "//alrm.playlist") == true)
                {
                    System.IO.File.Copy(
                        Application.StartupPath + "//alrm.playlist",
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm\\alrm.playlist");

                    // The file beside the executable is removed only once the copy is confirmed
                    // present in the application data folder, so the playlist is never left in
                    // neither place by this method.
                    if (System.IO.File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm\\alrm.playlist") == true)
                    {
                        System.IO.File.Delete(Application.StartupPath + "//alrm.playlist");
                    }
                }
            }
            catch (Exception ex)
            {
                //Really doesn't matter.  Do nothing.
                ex.ToString();
            }
        }

        #endregion

        #region"Create App Data Folders"

        /// <summary>
        /// Creates the settings and updates folders, if they don't already exist.
        /// </summary>
        private void CreateAppDataFolders()
        {
            try
            {
                // Each folder is created only when missing; an exception from either call is
                // swallowed, and the constructor goes on to recover and load the playlist
                // regardless.
                if (System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm") == false)
                    System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm");
                if (System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm//Updates//") == false)
                    System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm//Updates//");
            }
            catch
            {
                //Not a huge deal if it doesn't work.
            }
        }

        #endregion

        #region"UI EVENTS"

        #region"Main Window Buttons/Menus"

        #region"Set Button Click Event"
        /// <summary>
		/// Sets the time for the alarm to sound.
		/// </summary>
		private void Set_Click(object sender, System.EventArgs e)
		{
			//Is snoozing allowed while the alarm is going off?
			if (AlarmRegistry.GetAllowSnooze() && AlarmState == Alarm.Enums.State.GoingOff)
			{
				// Snooze branch: whichever sound is active (song or beeper) is silenced first,
				// then DoSnooze moves the alarm Clock to the current time plus the snooze time and
				// the state drops back to Set, so the state checker fires again at the new time.
				if (media.IsPlaying())
				{
					media.Stop();
				}
				else if (beeper.Enabled) 
				{ 
					beeper.Enabled = false;
				}

				//Should I reset the auto-snoozes?
				if (AlarmRegistry.GetResetAutoSnoozeCount()) autoSnoozesUsed = 0;

                //Do the snooze.
                this.DoSnooze();

				//Change mode.
				SetButtonMode(false);

				// SetButtonMode(false) above left the button disabled with the text "Set";
				// UpdateMainGUI is not called here, so the inputs stay locked from the original
				// arming while the snoozed alarm is pending.
				this.AlarmState = Alarm.Enums.State.Set;
			}
			else if (this.AlarmState == Alarm.Enums.State.GoingOff)
			{
				//Stop the song.
				if (media.IsPlaying())
				{
					// Without snooze the button acts as Turn Off; the TurnedOff case of
					// StateChecker_Run keeps things quiet until the alarm time stops matching and
					// then re-arms to Set.
					media.Stop();
				}
				else if (beeper.Enabled) 
				{ 
					beeper.Enabled = false;
				}

				//Change Alarm State.
				AlarmState = Alarm.Enums.State.TurnedOff;
			}
			else
			{
				//The clocks for the alarm.
				int tempHour = 0;
				// For a new alarm the three boxes are validated in the order hour, minute, AM/PM;
				// each failure shows an error, clears only the offending box and returns with
				// AlarmState unchanged.
				int tempMin = 0;

                //What if they typed am or pm in lower case.
                this.alarmAMPMComboBox.Text = this.alarmAMPMComboBox.Text.ToUpper();

                #region"Set the Hour"

				//Set the hour value.
				try
				{
					//Get the hour.
					tempHour = Convert.ToInt32(this.alarmHourComboBox.Text);

					//Make sure it is valid.
					if (tempHour > 12 || tempHour < 1) throw new Exception();

					//Set the hour.
					alarm.SetHour(tempHour);
				}
				catch
				{
					//Invalid value detected.
					Alarm.Constants.DisplayMsg(Alarm.Enums.MessageType.Error, "Invalid Hour!", "The hour you enter must be from 1 to 12.");
					// Convert.ToInt32 throws for empty or non-numeric text such as "ab", and the
					// explicit throw covers out-of-range values such as 0 or 13, so all of them
					// land here; "07" parses to 7 and passes.
					alarmHourComboBox.Text = "";
					return;
				}

                #endregion

                #region"Set the Minute"

				//Set the minute value.
				try
				{
					//Get the minute.
					tempMin = Convert.ToInt32(this.alarmMinuteComboBox.Text);

					//Make sure it is valid.
					if (tempMin > 59 || tempMin < 0) throw new Exception();

					//Set the minute.
					alarm.SetMinute(tempMin);
				}
				catch
				{
					//Invalid value detected.
					Alarm.Constants.DisplayMsg(Alarm.Enums.MessageType.Error, "Invalid Minute!", "The minute you enter must be from 0 to 59.");
					// Any minute from 0 to 59 passes even when the list shows only 00, 15, 30 and
					// 45, so a typed "07" is accepted as 7.
					alarmMinuteComboBox.Text = "";
					return;
				}

                #endregion

                #region"Set the AM or PM"

				//Set the AM or PM.
				try
				{
					//Is it not valid?
					if (this.alarmAMPMComboBox.Text != "AM" && this.alarmAMPMComboBox.Text != "PM") throw new Exception();

					//Otherwise, set it.
					this.alarm.SetAmPm(this.alarmAMPMComboBox.Text);
				}
				catch
				{
					//Invalid value detected.
					Alarm.Constants.DisplayMsg(Alarm.Enums.MessageType.Error, "Invalid Time of Day!", "Please enter either AM or PM.");
					// The text was upper-cased before this check, so a typed "pm" becomes "PM" and
					// passes; anything other than exactly AM or PM ends here.
					alarmAMPMComboBox.Text = "";
					return;
				}
				#endregion

                //Show a reminder tip window if is supposed to.
                if (AlarmRegistry.GetUseMorningReminder() == true)
                {
                    // The reminder dialog is modal, so the alarm is armed only after it closes;
                    // the state-checker timer keeps ticking meanwhile.
                    MorningReminder morningRem = new MorningReminder();
                    morningRem.ShowDialog();
                }

                //Reset
                autoSnoozesUsed = 0;

                // Arming resets the auto-snooze count and balloonShown so the next minimize
                // announces the new time; UpdateMainGUI locks the inputs and shows the alarm time,
                // and the alarm.ToString() text is saved for LoadAlarmTime to parse on the next
                // start.
                this.AlarmState = Alarm.Enums.State.Set;
                balloonShown = false;
                this.UpdateMainGUI();
                this.SaveAlarmTime(this.alarm.ToString());
            }
        }
        #endregion

        #region"Turn Off Alarm Button Click Event."
        /// <summary>
		/// Turns off the alarm if it is going off.
		/// </summary>
		private void TurnOff_Click(object sender, System.EventArgs e)
		{
			// Acts only while the alarm is sounding; in any other state the click does nothing.
			if (this.AlarmState == Alarm.Enums.State.GoingOff)
			{
				// An exception from the string setters below is dropped by the empty catch, and
				// the state still becomes TurnedOff.
				try
				{
					// After snoozes the alarm Clock holds the snoozed time while the locked boxes
					// still show the time the user set; when they differ the alarm is put back to
					// the boxes' values, e.g. 7:00 AM snoozed to 7:09 AM returns to 7:00 AM.
					if (alarm.GetHourAsStr() != this.alarmHourComboBox.Text || alarm.GetMinuteAsStr() != this.alarmMinuteComboBox.Text || alarm.GetAmPm() != this.alarmAMPMComboBox.Text) 
					{
						alarm.SetHour(this.alarmHourComboBox.Text);
						alarm.SetMinute(this.alarmMinuteComboBox.Text);
						alarm.SetAmPm(this.alarmAMPMComboBox.Text);
						this.UpdateMainGUI();
					}
				}
				catch{}

				//Change the state of the alarm.
				this.AlarmState = Alarm.Enums.State.TurnedOff;
			}
		}
        #endregion

        #region"Reset Button Click Event."
        /// <summary>
        /// Resets the alarm.
        /// </summary>
        private void Reset_Click(object sender, System.EventArgs e)
        {
            //Reset the state of the alarm.
            this.AlarmState = Alarm.Enums.State.NotSet;

            //Update the GUI.
            this.UpdateMainGUI();

            //Show the window, if we need to.
            this.ShowAlarm(true, false);

            //Reset the button's text.
            this.setButton.Text = "Set";

            //Reset the registry.
            AlarmRegistry.ResetSavedAlarmTime();
        }
        #endregion

        #region"Max Volume Test Button Click Event."
        /// <summary>
        /// This starts or stops a max volume test, if the
        /// test is not currently in progress.
        /// </summary>
        private void TestVolume_Click(object sender, System.EventArgs e)
        {
            //If the alarm is not currently going off...
            if (this.AlarmState != Alarm.Enums.State.GoingOff)
            {
                //Start the test...
                if (Alarm.Core.Playlist.IsEmpty() == false && AlarmRegistry.GetUseBeepingInstead() == false && media.IsPlaying() == false)
                {
                    // A test starts only with songs in the playlist, beeping mode off and nothing
                    // playing; starting just enables the timer, and the first TestVolume_Run tick
                    // does the playing.
                    this.testVolume.Enabled = true;
                    this.testVolumeToolStripMenuItem.Text = "Stop Volume Test";
                    this.testVolumeToolStripMenuItem1.Text = "Stop Volume Test";
                    this.testVolumeToolStripMenuItem2.Text = "Stop Volume Test";
                }

                //Stop the test...
                else if (media.IsPlaying() == true)
                {
                    // A click while a song plays stops it and the test timer and restores the
                    // label in all three menus; with nothing to test and nothing to stop, a single
                    // beep is the only feedback.
                    media.Stop();
                    this.testVolume.Enabled = false;
                    this.testVolumeToolStripMenuItem.Text = "Test Max Volume";
                    this.testVolumeToolStripMenuItem1.Text = "Test Max Volume";
                    this.testVolumeToolStripMenuItem2.Text = "Test Max Volume";
                }

                //No Media to test with... no sound card to test with...
                else
                    Console.Beep();
            }
        }
        #endregion

        #endregion

        #region"Tray Menu/Misc Events"

        #region"Tray Icon Balloon Tip Clicked Event"
        /// <summary>
		/// Shows the window when the tip balloon is clicked.
		/// </summary>
		private void TrayIcon_BalloonTipClicked(object sender, System.EventArgs e)
		{
			this.ShowAlarm(true, true);
		}
		#endregion

		#region"Tray Icon Double Click Event"
		/// <summary>
		/// Shows the window when the tray icon is double-clicked.
		/// </summary>
		private void TrayIcon_DoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ShowAlarm(true, true);
        }
        #endregion

        #region"Restore Menu Click Event"
        /// <summary>
        /// Shows or minimizes the window from the tray menu.
        /// </summary>
        private void Restore_Click(object sender, System.EventArgs e)
        {
            // Toggles the window: when it is normal and on the taskbar it goes to the tray
            // (calledFromTray true forces this even with minimize-to-tray off); otherwise it is
            // restored.
            this.ShowAlarm(!(this.WindowState == System.Windows.Forms.FormWindowState.Normal && this.ShowInTaskbar), true);
        }
        #endregion

        #region"Alarm max volume test event."
        /// <summary>
        /// This runs each time the test needs to run.
        /// </summary>
        private void TestVolume_Run(object sender, System.EventArgs e)
        {
            //Is there media open?
            if (media.IsPlaying() == false && media.IsOpen() == true)
            {
                // First tick of a test, or a song that finished mid-test: the counter restarts at
                // 0 and playback begins, after swapping to the next song if a new song each time
                // is configured.
                this.testVolCounter = 0;
                if (AlarmRegistry.GetNewSongEachTime() == true)
                {
                    media.Close();
                    media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));
                }
                media.Play(false);
            }

            //Has the test run long enough?
            else if (this.testVolCounter >= 20)
            {
                // The counter reaches 20 after twenty further 500 ms ticks of playback, so a test
                // lasts about ten seconds before the song stops and the menu labels reset.
                if (media.IsOpen())
                    media.Stop();

                this.testVolume.Enabled = false;
                this.testVolumeToolStripMenuItem.Text = "Test Max Volume";
                this.testVolumeToolStripMenuItem1.Text = "Test Max Volume";
                this.testVolumeToolStripMenuItem2.Text = "Test Max Volume";
            }

            //Someone is trying to be sneaky...
            else if (Alarm.Core.Playlist.Songs.Count == 0)
            {
                // If the playlist was emptied during a test, for example through the playlist
                // editor, the timer stops here without waiting for the count.
                this.testVolume.Enabled = false;
                this.testVolumeToolStripMenuItem.Text = "Test Max Volume";
                this.testVolumeToolStripMenuItem1.Text = "Test Max Volume";
                this.testVolumeToolStripMenuItem2.Text = "Test Max Volume";
            }

            //Keep going.
            else this.testVolCounter++;
        }
        #endregion

        #endregion

        #region"State Controlling"

        #region"State Checker"
        /// <summary>
		/// Checks the Alarm's State and acts accordingly.
		/// </summary>
		private void StateChecker_Run(object sender, System.EventArgs e)
		{
			//Update the current time.
			this.time.Update();

			// The state is read once per tick; a case that changes AlarmState leaves the new
			// state's work to the next tick, about 390 ms later.
			switch (this.AlarmState)
			{
				#region"Not Set"
				case Alarm.Enums.State.NotSet:
                    
					//Is the song playing?
					if (media.IsPlaying() && !this.testVolume.Enabled) 
					{	
						// A song still playing after a Reset is stopped here unless it belongs to
						// a running volume test.
						media.Stop();
					}
					else if (beeper.Enabled)
					{
						beeper.Enabled = false; 
					}

					//Update the GUI.
					bigTimeLabel.Text = time.ToString();
					this.trayIcon.Text = "Alarm (Not Set)";
                    this.morningReminderLinkLabel.Visible = false;
                    break;
				#endregion

				#region"Set"
				// Fires when alarm.Equals(time) holds and no volume test is running; because the
				// case then switches to GoingOff, later ticks of the same match go to the GoingOff
				// case instead of restarting the sound.
				case Alarm.Enums.State.Set:
					//Ok, is the time right?
					if (this.testVolume.Enabled == false && alarm.Equals(time))
					{
						//Start the music.
                        if (media.IsPlaying() == false && Alarm.Core.Playlist.IsEmpty() == false && AlarmRegistry.GetUseBeepingInstead() == false)
                        {
                            // The music path needs a non-empty playlist, beeping mode off and
                            // nothing already playing.
                            if (AlarmRegistry.GetNewSongEachTime() == true)
                            {
                                media.Close();
                                media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));
                            }
                            if (AlarmRegistry.GetFadeMusic() == true)
                            {
                                // The stored fade setting is compared with the Enums.Fade values
                                // and mapped to a fade-in length in milliseconds, e.g. TenSeconds
                                // gives FadeIn(10000); a value matching none of them plays at once
                                // without a fade.
                                if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.FiveSeconds) media.FadeIn(5000);
                                else if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.TenSeconds) media.FadeIn(10000);
                                else if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.FifteenSeconds) media.FadeIn(15000);
                                else if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.TwentySeconds) media.FadeIn(20000);
                                else if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.ThirtySeconds) media.FadeIn(30000);
                                else if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.FortyFiveSeconds) media.FadeIn(45000);
                                else if (AlarmRegistry.GetFadeMusicTime() == (int)Enums.Fade.OneMinute) media.FadeIn(60000);
                                else media.Play(false);
                            }
                            else
                                media.Play(false);
                        }
                        else if (AlarmRegistry.GetUseBeepingInstead() == true || Alarm.Core.Playlist.IsEmpty())
                        {
                            // Beeping is chosen when it is configured or when there are no songs
                            // to play.
                            beeper.Enabled = true;
                        }

                        //Update the state of the alarm.
                        AlarmState = Alarm.Enums.State.GoingOff;

                        //Bring the window back, if it is minimized or in the tray.
                        if (WindowState == FormWindowState.Minimized || !ShowInTaskbar)
                        {
                            // A minimized or tray-hidden window is brought back so the user can
                            // reach the Snooze or Turn Off button.
                            ShowAlarm(true, false);
                        }

                        //Update the window.
                        this.SetButtonMode(true);
					}

					//Update the GUI.
					this.smallTimeLabel.Text = "The Current Time is " + time;
					// These labels are refreshed on every tick of the Set case, whether or not the
					// alarm fired on this tick.
					this.trayIcon.Text = "Alarm (Set for " + alarm + ")";
					break;
				#endregion

				#region"Going Off"
				case Alarm.Enums.State.GoingOff:
					//Has the playlist run out?
                    if (AlarmRegistry.GetUseBeepingInstead() == false && Alarm.Core.Playlist.IsEmpty() == false && media.IsPlaying() == false)
                    {
                        //Run the next song in the playlist.
                        media.Close();
                        // While sounding, a finished song is replaced by the next playlist item,
                        // so music continues until the alarm is snoozed or turned off.
                        media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));
                        media.Play(false);
                    }

					//Should it auto-snooze?  Do it.
					if (alarm.Equals(time) == false && AlarmRegistry.GetAllowSnooze() && AlarmRegistry.GetAllowAutoSnooze() && (autoSnoozesUsed < AlarmRegistry.GetMaxAutoSnoozes() || AlarmRegistry.GetAllowInfiniteAutoSnooze()))
					{
						//Stop the music.
						if (media.IsPlaying())
						{
							// Auto-snooze waits until alarm.Equals(time) turns false, so the alarm
							// sounds for its whole matching period first; then the sound is
							// silenced, the snooze is counted from the current time and the use is
							// counted.
							media.Stop();
						}
						else if (beeper.Enabled) 
						{ 
							beeper.Enabled = false;
						}

						//Change alarm time.
                        this.DoSnooze();

                        //Increment the count.
                        this.autoSnoozesUsed++;
                                
                        //Change mode.
                        SetButtonMode(false);

                        // Back in Set, the alarm fires again at the snoozed time. With a maximum
                        // of 3 the check passes for counts 0, 1 and 2, so three auto-snoozes
                        // happen and the next firing keeps sounding, unless infinite auto-snooze
                        // is allowed.
                        this.AlarmState = Alarm.Enums.State.Set;
					}

                    //Is there a Morning Reminder that should be displayed?
                    if (AlarmRegistry.GetUseMorningReminder() == true
                        && AlarmRegistry.GetMorningReminderText() != "")
                    {
                        // Once shown, the link stays visible through this state; only the NotSet
                        // case hides it.
                        this.morningReminderLinkLabel.Visible = true;
                    }

					//Update the GUI.
					this.smallTimeLabel.Text = "The Current Time is " + this.time;
					this.trayIcon.Text = "Alarm (Going Off)";
					break;
				#endregion

				#region"Turned Off"
				case Alarm.Enums.State.TurnedOff:
					// While a volume test runs this state leaves the media alone so the test can
					// finish.
					if (this.testVolume.Enabled == false)
					{
						//Stop the music.
						if (media.IsPlaying())
						{
							media.Stop();
						}
						else if (beeper.Enabled) 
						{ 
							beeper.Enabled = false;
						}

						//Update the GUI.
						this.SetButtonMode(false);

						//Has the minute passed?  If so, set the alarm again.
						if (this.alarm.Equals(this.time) == false) 
						{
							// Re-arming waits for the match to end; switching to Set while the
							// times still matched would make the Set case fire again on the very
							// next tick.
							this.AlarmState = Alarm.Enums.State.Set;
						}
					}

					//Update the GUI.
					this.smallTimeLabel.Text = "The Current Time is " + this.time;
					this.trayIcon.Text = "Alarm (Set for " + this.alarm + ")";
					break;
					#endregion
			}
        }
        #endregion

        #region"Beeper - Plays a beep."
        /// <summary>
		/// Plays a sound when the Alarm is supposed to go off.
		/// </summary>
		private void Beeper_Run(object sender, System.EventArgs e)
		{
			Console.Beep();
        }
        #endregion

        #endregion

        #region"Options/Themes/Plugins Misc Events"

        #region"Apply Options"
        /// <summary>
        /// Applies the options settings saved to the Alarm.
        /// </summary>
        private void ApplyOptions()
        {
            //Always on top?
            this.TopMost = AlarmRegistry.GetAlwaysOnTop();

            //Changed the beep interval?
            if (AlarmRegistry.GetAllowChangeFrequency() == true)
            {
                //Set it.
                this.beeper.Interval = (60000 / AlarmRegistry.GetBeepsPerMinute());
            }

            //We're resetting to default then.  :-(
            else this.beeper.Interval = 600;
            
            //Does the user want to be able to set the time in full minute increments?
            if (AlarmRegistry.GetDisplayAllMinutePossibilities() == true)
            {
                //Reset
                this.alarmMinuteComboBox.Items.Clear();

                //Fill
                this.alarmMinuteComboBox.Items.AddRange(new object[]
                {
                    "00", "01", "02", "03", "04", "05", "06", "07", "08", "09",
                    "10", "11", "12", "13", "14", "15", "16", "17", "18", "19",
                    "20", "21", "22", "23", "24", "25", "26", "27", "28", "29",
                    "30", "31", "32", "33", "34", "35", "36", "37", "38", "39",
                    "40", "41", "42", "43", "44", "45", "46", "47", "48", "49",
                    "50", "51", "52", "53", "54", "55", "56", "57", "58", "59"
                });
            }

            //No?  Ok, reset it then.
            else
            {
                //Reset
                this.alarmMinuteComboBox.Items.Clear();

                //Fill
                this.alarmMinuteComboBox.Items.AddRange(new object[]
                {
                    "00", "15", "30", "45"
                });
            }

            //Changed the top button text?
            if (AlarmState == Alarm.Enums.State.GoingOff && AlarmRegistry.GetAllowSnooze())
            {
                // The button text follows the snooze setting the options dialog may have just
                // changed, matching what SetButtonMode shows while sounding; the Enabled flag is
                // left as it was.
                this.setButton.Text = "Snooze";
            }
            else if (AlarmState == Alarm.Enums.State.GoingOff && !AlarmRegistry.GetAllowSnooze())
            {
                this.setButton.Text = "Turn Off";
            }
            else
                this.setButton.Text = "Set";

            //Restart Windows Update / Automatic Updates Service
            AlarmRegistry.PreventWindowsUpdateRestart(AlarmRegistry.GetPreventWindowsUpdateRestart());

            //Changed opacity?
            if (AlarmRegistry.GetAllowChangeOpacity() == true)
            {
                //Set It.
                this.Opacity = ((double)AlarmRegistry.GetWindowOpacity() / 100);
            }

            //Set It Back To 100%
            else this.Opacity = 1;
        }
        #endregion

        #region"Apply Theme"
        /// <summary>
        /// Applies a theme, or sets it to the default.
        /// </summary>
        private void ApplyTheme()
        {
             //Reinit the theme.
            if (ColorScheme.IsInitialized() == false) ColorScheme.InitializeColorScheme();

            //Apply the theme.
            this.BackColor = ColorScheme.BackgroundColor;
            // ColorScheme is initialized on first use only; its colors and fonts are then copied
            // onto the labels, and the reminder link gets both ForeColor and LinkColor so it
            // matches the small text.
            this.bigTimeLabel.ForeColor = ColorScheme.LargeTextColor;
            this.smallTimeLabel.ForeColor = ColorScheme.SmallTextColor;
            this.bigLabelTitleLabel.ForeColor = ColorScheme.SmallTextColor;
            this.bigTimeLabel.Font = ColorScheme.LargeTextFont;
            this.bigLabelTitleLabel.Font = ColorScheme.SmallTextFont;
            this.smallTimeLabel.Font = ColorScheme.SmallTextFont;
            this.morningReminderLinkLabel.ForeColor = ColorScheme.SmallTextColor;
            this.morningReminderLinkLabel.LinkColor = ColorScheme.SmallTextColor;
            this.morningReminderLinkLabel.Font = ColorScheme.SmallTextFont;
        }
        #endregion

        #endregion

        #region"Auto-Update Stuff"

        #region"Check for Updates Menu Click Event."
        /// <summary>
		/// Checks for updates, and displays status updates.
		/// </summary>
		private void CheckForUpdates_Click(object sender, System.EventArgs e)
		{	
			// The check runs synchronously on the UI thread, so the window waits for it; when an
			// update is reported the modal Update dialog follows.
			if (Alarm.Core.UpdateCheck.UpdateAvailable(false) == true) 
			{
				Update u = new Update();
				u.ShowDialog();
				if (AlarmMain.patchToApply == true)
				{
					// Closing here runs Main_FormClosed, which saves the settings and playlist
					// before the window is disposed.
					this.Close();
				}
			}
			// A failed check has already shown the error; a reply without an update says so.
			else if (Alarm.Core.UpdateCheck.Error == false)
			{
				Constants.DisplayMsg(Alarm.Enums.MessageType.Information, "No Update Available", "You have the latest version of the Alarm.");
			}
		}
        #endregion

        #region"Update Check Node..."
        /// <summary>
		/// This should only interact with the main window via the Invoke
		/// method, because this is a running thread.
		/// </summary>
		private void UpdateCheckWorker()
		{
			//Check for an update.
			if (Alarm.Core.UpdateCheck.UpdateAvailable(true) == true) 
			{
				// This runs on the updater thread, so ShowDialog gets its own message loop on that
				// thread rather than the main window's.
				Update u = new Update();
				u.ShowDialog();
				lock(this)
				{
					// Controls must be used from the thread that created them, so Close is
					// marshalled through Invoke, which blocks this thread until the UI thread has
					// run it.
					if (AlarmMain.patchToApply == true)
					{
						//Quit on the main window's thread.
						this.Invoke(new CloseWindow(this.Close));
					}
				}
			}
		}
        #endregion

        #region"Delegate that Allows Closing Alarm from (another) thread."
        /// <summary>
		/// Allows the Alarm to close on the main thread, when all of
		/// the interaction fails to work.
		/// </summary>
		private delegate void CloseWindow();
        #endregion

        #endregion

        #region"Playlist"
        #region"Playlist Editor Menu Click Event."
        /// <summary>
		/// Displays the Playlist Editor Window.
		/// </summary>
		private void PlaylistEditor_Click(object sender, System.EventArgs e)
		{
			//Create, and show the Playlist Editor.
			PlaylistEditor p = new PlaylistEditor();
			// The editor is modal; once it closes, the media is brought back in line with the
			// playlist, which may have gained or lost songs.
			p.ShowDialog();

			//Are there any songs on the playlist now?
			if (Alarm.Core.Playlist.Songs.Count > 0) 
			{
                //If there is already a song loaded, stop and close it.
                //This happens when the alarm goes off and you decide to
                //edit the playlist in the middle of the song.
                if (media.IsOpen() == true)
                {
                    // Any open song, playing or not, is stopped and closed before the next item is
                    // opened, so only one song is loaded.
                    if (media.IsPlaying() == true) media.Stop();
                    media.Close();
                }
                //If there is a stupid beeper going off, stop it.  Enough chaos!
                else if (beeper.Enabled == true && AlarmRegistry.GetUseBeepingInstead() == false)
                    beeper.Enabled = false;

                //(Re-)open the current item in the playlist.
                media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));

                //Enable the Restart Current Song Button.
                this.newSongToolStripMenuItem.Enabled = this.newSongToolStripMenuItem1.Enabled = this.newSongToolStripMenuItem2.Enabled = this.restartSongToolStripMenuItem.Enabled = this.restartSongToolStripMenuItem1.Enabled = this.restartSongToolStripMenuItem2.Enabled = true;
			}

		    //Nope, so prevent it from doing anything stupid.
            else 
			{ 
				//Close the media, if any...
                if (media.IsOpen() == true)
                {
                    // With no songs left, any open song is closed; if the alarm is sounding, the
                    // beeper takes over so the alarm does not go quiet.
                    if (media.IsPlaying() == true) media.Stop();
                    media.Close();
                }

                //Start the beeper if needed.
                if (this.AlarmState == Alarm.Enums.State.GoingOff)
                    this.beeper.Enabled = true;

                //Disable the Restart Current Song Button
                this.newSongToolStripMenuItem.Enabled = this.newSongToolStripMenuItem1.Enabled = this.newSongToolStripMenuItem2.Enabled = this.restartSongToolStripMenuItem.Enabled = this.restartSongToolStripMenuItem1.Enabled = this.restartSongToolStripMenuItem2.Enabled = false;
			}
        }
        #endregion
        #endregion

        #region"Change Theme"
        //Change Theme Menu.
        private void ChangeTheme_Click(object sender, System.EventArgs e)
        {
            ThemeSelect sel = new ThemeSelect();
            // The theme dialog is modal; ApplyTheme then copies whatever ColorScheme now holds
            // onto the window's labels.
            sel.ShowDialog();

            //Change the theme.
            this.ApplyTheme();
        }
        #endregion

        #region"Get Plugins"
        /// <summary>
        /// Opens the plugins website.
        /// </summary>
        private void GetPlugins_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from Process.Start is caught and reported in an error box instead
                // of propagating out of the click handler.
                System.Diagnostics.Process.Start("http://alarm.example/?page_id=57");
            }
            catch
            {
                //Couldn't open the plug ins page.  Tell the user.
                Constants.DisplayMsg(Alarm.Enums.MessageType.Error, "Get Plugins Unavailable", "Cannot Load the Get Plugins website.");
            }
        }
        #endregion

        #region"Open the Morning Reminder Window."
        /// <summary>
        /// This event opens up the morning reminder display window.
        /// </summary>
        private void MorningReminderAlert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //Open it.
            MorningReminderDisplay rem = new MorningReminderDisplay();
            rem.ShowDialog();
        }
        #endregion

        #region"Restart the current song."
        /// <summary>
        /// This event will restart the song in the playlist.
        /// It will account for whether or not it was playing or not.
        /// </summary>
        private void RestartCurrentSong_Click(object sender, System.EventArgs e)
        {
            //Is there a song open?
            if (Alarm.Core.Playlist.Songs.Count > 0 && media.IsOpen() == true)
            {
                // Reopening Playlist.Current restarts the same song from its beginning; it plays
                // only while the alarm sounds or a volume test runs, and otherwise stays loaded
                // and silent.
                media.Close();
                media.Open(Alarm.Core.Playlist.Current);
                if (AlarmState == Alarm.Enums.State.GoingOff || this.testVolume.Enabled == true)
                    media.Play(false);
            }
        }
        #endregion

        #region"Move onto the next song."
        /// <summary>
        /// This event will close the song in the playlist and open the next one.
        /// It will account for whether or not it was playing or not.
        /// </summary>
        private void NewSong_Click(object sender, System.EventArgs e)
        {
            //Currently, is the song playing or not?
            bool playing = false;
            // The playing flag is captured before Stop, so the next song resumes playback only if
            // the previous one was playing.
            if (media.IsPlaying() == true)
                playing = true;

            //Stop.
            media.Stop();
            media.Close();

            //Get the next song.
            media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));

            //Restart playback.
            if (playing) media.Play(false);
        }
        #endregion

        #region"Do Quick Alarm..."

        /// <summary>
        /// This method sets a quick alarm.
        /// </summary>
        /// <param name="minutes">The amount of minutes to add until the alarm goes off.</param>
        private void DoQuickAlarm(int minutes)
        {
            //Set the alarm.
            if (AlarmState == Alarm.Enums.State.NotSet || (AlarmState != Alarm.Enums.State.NotSet &&
            Constants.DisplayMsg(Alarm.Enums.MessageType.Question, "Cancel Current Alarm?", "To set a quick alarm, you must cancel the current one.  Cancel current alarm?") == DialogResult.Yes))
            {
                //Setup the clock.
                alarm.SetHour(time.GetHour());
                // The confirmation box appears only when an alarm already exists, because the ||
                // short-circuits for NotSet; any answer but Yes leaves the current alarm untouched
                // and reports the cancellation.
                alarm.SetAmPm(time.GetAmPm());
                // The minute first gets the raw sum, e.g. 2:50 PM plus 20 stores 70, which the
                // block below brings back into range.
                alarm.SetMinute(time.GetMinute() + minutes);

                //Set the minute and hour.
                if (alarm.GetMinute() > 59)
                {
                    // Rollover: 11:55 AM plus 10 gives minute 65, so minute 5 and hour 12, and
                    // reaching 12 flips AM to PM, giving 12:05 PM. From 12:50 PM plus 15, hour 13
                    // becomes 1 with PM kept, giving 1:05 PM.
                    alarm.SetMinute(alarm.GetMinute() - 60);
                    alarm.SetHour(alarm.GetHour() + 1);
                    if (alarm.GetHour() >= 12)
                    {
                        if (alarm.GetHour() != 12) alarm.SetHour(alarm.GetHour() - 12);
                        else
                        {
                            if (alarm.GetAmPm() == "PM")
                                alarm.SetAmPm("AM");
                            else
                                alarm.SetAmPm("PM");
                        }
                    }
                }
                
                //Show it...
                this.bigTimeLabel.Text = alarm.ToString();

                //Should I reset the auto-snoozes?
                if (AlarmRegistry.GetResetAutoSnoozeCount()) autoSnoozesUsed = 0;

                //Change mode.
                SetButtonMode(false);

                // SetButtonMode(false) left the button disabled, and UpdateMainGUI below locks the
                // inputs; any sound still going is silenced right after arming.
                this.AlarmState = Alarm.Enums.State.Set;

                //Make sure it's not going off...
                if (media.IsPlaying())
                {
                    media.Stop();
                }
                else if (beeper.Enabled)
                {
                    beeper.Enabled = false;
                }

                //Reset
                autoSnoozesUsed = 0;

                // As in Set_Click, the balloon flag is reset and the alarm text saved, so a
                // restart with restore-last-time reloads this quick alarm.
                this.balloonShown = false;
                this.UpdateMainGUI();
                this.SaveAlarmTime(alarm.ToString());

                //The clock for the alarm edits..
                alarmHourComboBox.Text = alarm.GetHourAsStr();
                // The locked boxes are filled with the quick time, so a later Turn Off, which
                // restores the alarm from these boxes, keeps the quick time rather than an older
                // one.
                alarmMinuteComboBox.Text = alarm.GetMinuteAsStr();
                alarmAMPMComboBox.Text = alarm.GetAmPm();
            }
            else
                Alarm.Constants.DisplayMsg(Alarm.Enums.MessageType.Information, "Cancelled", "Quick Alarm Not Set.");
        }

        #endregion

        #region"Do Quick Alarm - 10 MIN"

        /// <summary>
        /// This event sets the quick alarm for 10 minutes.
        /// </summary>
        private void QuickAlarmTenMinutes_Click(object sender, System.EventArgs e)
        {
            this.DoQuickAlarm(10);
        }

        #endregion

        #region"Do Quick Alarm - 15 MIN"

        /// <summary>
        /// This event sets the quick alarm for 15 minutes.
        /// </summary>
        private void QuickAlarmFifteenMinutes_Click(object sender, System.EventArgs e)
        {
            this.DoQuickAlarm(15);
        }

        #endregion

        #region"Do Quick Alarm - 20 MIN"

        /// <summary>
        /// This event sets the quick alarm for 20 minutes.
        /// </summary>
        private void QuickAlarmTwentyMinutes_Click(object sender, System.EventArgs e)
        {
            this.DoQuickAlarm(20);
        }

        #endregion

        #region"Do Quick Alarm - 30 MIN"

        /// <summary>
        /// This event sets the quick alarm for 30 minutes.
        /// </summary>
        private void QuickAlarmThirtyMinutes_Click(object sender, System.EventArgs e)
        {
            this.DoQuickAlarm(30);
        }

        #endregion

        #region"Do Quick Alarm - 45 MIN"

        /// <summary>
        /// This event sets the quick alarm for 45 minutes.
        /// </summary>
        private void QuickAlarmFortyFiveMinutes_Click(object sender, System.EventArgs e)
        {
            this.DoQuickAlarm(45);
        }

        #endregion

        #region"Do Quick Alarm - 1 HOUR"

        /// <summary>
        /// This event sets the quick alarm for one hour.
        /// </summary>
        private void QuickAlarmOneHour_Click(object sender, System.EventArgs e)
        {
            // One hour goes through the same rollover: 3:20 PM gives minute 80, so minute 20 and
            // hour 4, i.e. 4:20 PM.
            this.DoQuickAlarm(60);
        }

        #endregion

        #region"Main Window Load"
        /// <summary>
        /// Closes the window on unsupported Windows versions, starts the
        /// update check and applies the theme.
        /// </summary>
        private void Main_Load(object sender, System.EventArgs e)
        {
            //We can't support 95/98/ME/NT 4.0/2000
            if ((Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0) || Environment.OSVersion.Version.Major < 5)
            {
                //DIE! DIE! DIE!
                Constants.DisplayMsg(Alarm.Enums.MessageType.Error, "Version of Windows Unsupported!", "Your version of Windows is no longer supported to run the Alarm.");
                // Version 5.0 or anything below 5 gets an error box and the window is closed; the
                // constructor already skipped its setup on these versions.
                this.Close();
            }

            //Check for updates on startup, if conditions meet specification.
            if (AlarmRegistry.GetCheckForUpdates())
            {
                // The check runs on each start, or when CreateUpdateTimeID() minus the stored last
                // check reaches 1, 7 or 30 for the daily, weekly or monthly setting; e.g. a stored
                // 100 and a current 107 qualifies weekly, while 106 does not.
                if (AlarmRegistry.GetUpdateOccurrence() == (int)Enums.Update.EachStartup
                    || (AlarmRegistry.GetUpdateOccurrence() == (int)Enums.Update.OnceADay && Alarm.Core.UpdateCheck.CreateUpdateTimeID() - AlarmRegistry.GetLastUpdateCheck() >= 1)
                    || (AlarmRegistry.GetUpdateOccurrence() == (int)Enums.Update.OnceAWeek && Alarm.Core.UpdateCheck.CreateUpdateTimeID() - AlarmRegistry.GetLastUpdateCheck() >= 7)
                    || (AlarmRegistry.GetUpdateOccurrence() == (int)Enums.Update.OnceAMonth && Alarm.Core.UpdateCheck.CreateUpdateTimeID() - AlarmRegistry.GetLastUpdateCheck() >= 30))
                {
                    //Create the thread for it.
                    AlarmMain.updater = new System.Threading.Thread(new System.Threading.ThreadStart(this.UpdateCheckWorker));
                    //Start it.
                    AlarmMain.updater.Start();
                }
            }

            //Apply the theme.
            this.ApplyTheme();
        }
        #endregion

        #region"Main Window Resize"
		/// <summary>
		/// Do what has to be done when the window is resized.
		/// Show or minimize.
		/// </summary>
		private void Main_Resize(object sender, System.EventArgs e)
		{
			// Minimizing passes calledFromTray as false, so the window goes to the tray only when
			// minimize-to-tray is enabled. In the tray (no taskbar button) a resize does not show it:
			// under Mono, turning the taskbar button off re-creates the window, which then reads as
			// normal though the window manager keeps it minimized.
			if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				this.ShowAlarm(false, false);
			}
			else if (this.ShowInTaskbar)
			{
				this.ShowAlarm(true, false);
			}
		}
        #endregion

        #region"Main Window Closed"
        /// <summary>
        /// Closes any resources remaining and saves settings to the registry.
        /// </summary>
        private void Main_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            //Is this Windows XP or later?
            if (
                ((Environment.OSVersion.Version.Major == 5)
                    && (Environment.OSVersion.Version.Minor >= 1))
                    || (Environment.OSVersion.Version.Major >= 6))
            {
                //Kill the update-check thread, if it is still around.
                if (AlarmMain.updater != null)
                    AlarmMain.updater.Abort();

                //Stop Windows Update / Automatic Updates Service
                AlarmRegistry.PreventWindowsUpdateRestart(false);

                //Save the settings to the registry.
                AlarmRegistry.Save();

                //Save the playlist.
                Alarm.Core.Playlist.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm\\alrm.playlist");

                //Free the media resources.
                if (media.IsPlaying() || media.IsOpen())
                {
                    // The closing work runs only on the versions the constructor set up, so a
                    // system that skipped setup saves no settings or playlist; the media is
                    // stopped and closed last, after the playlist is saved.
                    media.Stop();
                    media.Close();
                }
            }
		
            //Hide the tray icon and free GUI resources.
            this.trayIcon.Visible = false;
			// base.Dispose() disposes the form and, through the Dispose override, the components
			// container with its timers and tray icon.
			base.Dispose();
        }
        #endregion

        #region"Show Alarm"
        /// <summary>
		/// Shows or minimizes the alarm window.
		/// </summary>
		private void ShowAlarm(bool showWindow, bool calledFromTray)
		{
			//Show or minimize?
			if (showWindow)
			{
				//Change available menu option.
				this.restoreToolStripMenuItem.Text = "Minimize to Tray";

				//Show it.
				this.WindowState = System.Windows.Forms.FormWindowState.Normal;

				//Turn on taskbar button.
				this.ShowInTaskbar = true;
			}
			else
			{
				//Change available menu option.
				this.restoreToolStripMenuItem.Text = "Restore";

				//Don't minimize if the user doesn't want the window to minimize.
                if (AlarmRegistry.GetMinimizeToTray() == true || calledFromTray)
                {

                    //Minimize the window.
                    this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

                    //Turn off taskbar button.
                    this.ShowInTaskbar = false;

                    //We want to tell the user that the window is minimized.
                    if (balloonShown == false)
                    {
                        // After the balloon shows, balloonShown stays true until Set_Click or
                        // DoQuickAlarm clears it, so repeated minimizing does not repeat the tip.
                        trayIcon.BalloonTipTitle = "Alarm is Now Minimized to the System Tray.";

                        //Give the user information about (the state of) the current alarm in the balloon tip.
                        if (this.AlarmState == Alarm.Enums.State.GoingOff)
                        {
                            // The tip follows the state: sounding; set, which includes a snoozed
                            // or turned-off alarm that still has a time; or not set.
                            trayIcon.BalloonTipText = "The Alarm Is Currently Sounding.";
                        }
                        else if (this.AlarmState != Alarm.Enums.State.NotSet)
                        {
                            trayIcon.BalloonTipText = "The Alarm Will Go Off At " + alarm;
                        }
                        else
                        {
                            trayIcon.BalloonTipText = "The Alarm is Not Currently Set.";
                        }

                        //Show the tip balloon for twenty seconds.
                        trayIcon.ShowBalloonTip(20000);

                        //Make sure we know that the balloon already was shown.
                        balloonShown = true;
                    }
                }
			}
        }
        #endregion

        #region"Set Button Mode"
        /// <summary>
        		/// Sets the mode of the button.
        		/// </summary>

        		private void SetButtonMode(bool buttonEnabled)
        		{
        			//Allow snoozing?
        			if (AlarmRegistry.GetAllowSnooze())
        			{
        				//Set the button to snooze mode?
        				if (buttonEnabled)
        				{
        					// With snooze allowed the sounding button reads Snooze; otherwise it
        					// reads Set but is disabled, since the inputs stay locked until Reset
        					// returns the state to NotSet.
        					setButton.Text = "Snooze";
        					setButton.Enabled = true;
        				}
        				else
        				{
        					setButton.Text = "Set";
        					setButton.Enabled = false;
        				}
        			}

        			//Don't allow snoozing.
        			else
        			{
        				//Set the button to turn off mode?
        				if (buttonEnabled)
        				{
        					// Without snooze the sounding button reads Turn Off, which Set_Click
        					// handles by moving to TurnedOff.
        					setButton.Text = "Turn Off";
        					setButton.Enabled = true;
        				}
        				else
        				{
        					setButton.Text = "Set";
        					setButton.Enabled = false;
        				}
        			}
        		}
        #endregion

        #region"Update the text on the main window."
        /// <summary>
        /// Updates the alarm's graphical user interface.
        /// </summary>
        private void UpdateMainGUI()
        {
            //Is the alarm set?
            if (this.AlarmState != Alarm.Enums.State.NotSet)
            {
                // Any state other than NotSet counts as set here: the button and inputs are locked
                // and the big label shows the alarm time.
                this.setButton.Enabled = false;
                this.alarmHourComboBox.Enabled = false;
                this.alarmMinuteComboBox.Enabled = false;
                this.alarmAMPMComboBox.Enabled = false;
                this.bigLabelTitleLabel.Text = "The Alarm is Set For";
                this.bigTimeLabel.Text = this.alarm.ToString();
                this.smallTimeLabel.Text = "The Current Time is " + this.time;
            }

            //It's not set...
            else
            {
                //Make sure the song isn't still playing...?
                if (media.IsPlaying() && !this.testVolume.Enabled) 
                {	
                    // A song still playing is stopped unless a volume test owns it, and otherwise
                    // a running beeper is stopped.
                    media.Stop();
                }
                else if (beeper.Enabled) 
                {
                    beeper.Enabled = false; 
                }

                this.setButton.Enabled = true;
                this.alarmHourComboBox.Enabled = true;
                this.alarmMinuteComboBox.Enabled = true;
                this.alarmAMPMComboBox.Enabled = true;
                // The boxes are cleared and AM/PM returns to index 0, which is AM in the designer
                // item order.
                this.alarmHourComboBox.Text = "";
                this.alarmMinuteComboBox.Text = "";
                this.alarmAMPMComboBox.SelectedIndex = 0;
                this.bigLabelTitleLabel.Text = "Current Time";
                this.bigTimeLabel.Text = this.time.ToString();
                this.smallTimeLabel.Text = "The Alarm is Not Currently Set.";
            }
        }
        #endregion

        #region"Load/Save Alarm Time in Registry"

        #region"Load"
        /// <summary>
        /// Loads the alarm time from the registry.
        /// </summary>
        private void LoadAlarmTime()
        {
            // An absent value makes GetValue return null, so val.Length throws; that and every
            // validation throw end in the silent catch, leaving the alarm unset.
            try
            {
                //The temporary hour/minute.
                int hour;
                int min;
                string ampm;

                //Open the key.
                using Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true), mainkey = software.CreateSubKey("Alarm");

                //Read the hour.
                string val = (string)mainkey.GetValue("Saved Time");
                // The expected text is "h:mm AM" (7 characters) or "hh:mm PM" (8). For "7:05 AM"
                // the hour is Substring(0, 1) = "7", the minute Substring(2, 2) = "05" and the
                // suffix Substring(5, 2) = "AM"; for "12:30 PM" they come from offsets 0 (length
                // 2), 3 and 6.
                if (val.Length < 7 || val.Length > 8) throw new Exception();
                hour = Convert.ToInt32(val.Substring(0, val.Length - 6));
                if (hour < 1 || hour > 12) throw new Exception();
                alarm.SetHour(hour);

                //Read the minute.
                min = Convert.ToInt32(val.Substring(val.Length - 5, 2));
                if (min < 0 || min > 59) throw new Exception();
                alarm.SetMinute(min);
                
                //Read AM or PM.
                ampm = val.Substring(val.Length - 2, 2);
                if (ampm != "AM" && ampm != "PM") throw new Exception();
                alarm.SetAmPm(ampm);

                //Show it...
                alarmHourComboBox.Text = alarm.GetHourAsStr();
                alarmMinuteComboBox.Text = alarm.GetMinuteAsStr();
                alarmAMPMComboBox.Text = alarm.GetAmPm();
                // The state becomes Set and the GUI locks to the loaded time only after all three
                // parts have passed.
                this.AlarmState = Alarm.Enums.State.Set;
                this.UpdateMainGUI();

                mainkey.Close();
            }
            catch
            {
                //Quietly ignore.
            }
        }
        #endregion

        #region"Save"
        /// <summary>
        /// Saves the alarm time to the registry.
        /// </summary>
        private void SaveAlarmTime(string time)
        {
            // OpenSubKey with writable true, followed by CreateSubKey, opens or creates the Alarm
            // key under the current user; the using declaration disposes both keys at the end of
            // the block.
            try
            {
                //Open up the key.
                using Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true), mainkey = software.CreateSubKey("Alarm");

                //Save it to the key.
                mainkey.SetValue("Saved Time", time, Microsoft.Win32.RegistryValueKind.String);
                mainkey.Close();
            }
            catch
            {
                //Don't try to tell the user about problems in the registry.
            }
        }
        #endregion

        #endregion

        #endregion

        #region"Help Menu"

        #region"Do the snooze."
        /// <summary>
        /// This method moves the alarm time forward by the snooze time.
        /// </summary>
        private void DoSnooze()
        {
            // The snooze counts from the current time, not from the alarm time, so a snooze at
            // 7:03 with 9 minutes gives 7:12 whatever the original alarm was.
            alarm.SetHour(time.GetHour());
            alarm.SetAmPm(time.GetAmPm());
            alarm.SetMinute(time.GetMinute() + AlarmRegistry.GetSnoozeTime());
            // The same rollover as DoQuickAlarm: 11:55 PM plus 9 gives minute 64, so minute 4 and
            // hour 12, which flips PM to AM, giving 12:04 AM.
            if (alarm.GetMinute() > 59)
            {
                alarm.SetMinute(alarm.GetMinute() - 60);
                alarm.SetHour(alarm.GetHour() + 1);
                if (alarm.GetHour() >= 12)
                {
                    if (alarm.GetHour() != 12) alarm.SetHour(alarm.GetHour() - 12);
                    else
                    {
                        if (alarm.GetAmPm() == "PM")
                            alarm.SetAmPm("AM");
                        else
                            alarm.SetAmPm("PM");
                    }
                }
            }
            // The big label shows the new alarm time at once; the tray text follows on the next
            // tick of the Set case.
            this.bigTimeLabel.Text = alarm.ToString();
        }
        #endregion

        #region"About Menu Click Event."
        /// <summary>
		/// Displays the about box.
		/// </summary>
		private void About_Click(object sender, System.EventArgs e)
		{
			About a = new About();
			a.ShowDialog();
        }
        #endregion

        #region"Exit Menu Click Event"
        /// <summary>
		/// Exits the program.
		/// </summary>
		private void Exit_Click(object sender, System.EventArgs e)
		{
			// Close raises FormClosed, so Main_FormClosed saves the settings and playlist before
			// the window is disposed.
			this.Close();
        }
        #endregion

        #region"Opens a new instance of the alarm."
        /// <summary>
        /// This method starts a new instance of the alarm.
        /// </summary>
        private void New_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The new process runs its own alarm but uses the same "Saved Time" registry value
                // and playlist file, so whichever instance saves last leaves its alarm time and
                // playlist behind.
                System.Diagnostics.Process.Start(Application.ExecutablePath);
            }
            catch
            {
                //Meh.  Nothing we can do other than tell the user.
                Constants.DisplayMsg(Alarm.Enums.MessageType.Error, "Unable to Start", "Unable to start a new Alarm instance.  The most" +
                    "\nlikely cause is that your computer is low on resources.");
            }
        }
        #endregion

        #region"Opens the Options Window."
        /// <summary>
        /// This method starts a new instance of the options window.
        /// </summary>
        private void Options_Click(object sender, EventArgs e)
        {
            //Set a variable for it.
            bool beepingBefore = AlarmRegistry.GetUseBeepingInstead();

            //Show the options window.
            Forms.Options opt = new Forms.Options();
            // beepingBefore is read before this modal dialog so that a change of the beeping
            // setting while the alarm sounds can be detected afterwards.
            opt.ShowDialog();

            //Apply the options.
            this.ApplyOptions();

            //Otherwise out music won't stop playing...
            if (this.AlarmState == Enums.State.GoingOff && beepingBefore != AlarmRegistry.GetUseBeepingInstead())
            {
                //Start beeping...
                if (AlarmRegistry.GetUseBeepingInstead())
                {
                    // Switched to beeping while sounding: a playing song is stopped and closed,
                    // and the beeper starts.
                    if (media.IsPlaying()) 
                    {
                        media.Stop();
                        media.Close();
                    }

                    this.beeper.Enabled = true;
                }

                //Stop the noisy, disruptive beeps...
                // ...unless there is no song to play: the beeper then keeps going, as the state
                // checker chooses it for an empty playlist.
                else if (Alarm.Core.Playlist.IsEmpty() == false)
                {
                    // Switched back to music: the beeper stops, and the next playlist item opens
                    // and plays at once, without a fade.
                    if (this.beeper.Enabled)
                        this.beeper.Enabled = false;

                    media.Close();
                    media.Open(Alarm.Core.Playlist.GetNextItem(AlarmRegistry.GetRandomizePlaylist()));
                    media.Play(false);
                }
            }
        }
        #endregion

        #endregion

        private void reportABugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The bug report dialog is modal; the main window waits for it to close while the
            // state-checker timer keeps ticking.
            BugReport f = new BugReport();
            f.ShowDialog();
        }
    }
}
