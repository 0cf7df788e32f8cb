using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Alarm;
using Alarm.Core;
using Microsoft.Win32;
using Stubs.WebSite;
using Xunit;

namespace AlarmClock.Tests
{
    /// <summary>
    /// The dialogs the main window's menus open, driven as AlarmMain opens them. The update check
    /// reaches the web-site stand-in through http_proxy, as the program does.
    /// </summary>
    public partial class AlarmMainTests
    {
        static readonly string SiteDir = Path.Combine(Path.GetTempPath(), "alarmclock-site-" + Guid.NewGuid().ToString("N"));
        static readonly byte[] Setup = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
        static readonly StandInServer Site = StartSite();

        static StandInServer StartSite()
        {
            Directory.CreateDirectory(Path.Combine(SiteDir, "alarm"));
            File.WriteAllBytes(Path.Combine(SiteDir, "alarm", "AlarmSetup.exe"), Setup);
            File.WriteAllText(Path.Combine(SiteDir, "alarm", "notes.txt"), "Fixes the snooze.");
            var site = new StandInServer(SiteDir);
            site.Start();
            Environment.SetEnvironmentVariable("http_proxy", site.BaseUrl);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(SiteDir, true);
            return site;
        }

        /// <summary>The site's 5-line reply for the stable branch (the MD5 of the file unless given).</summary>
        static void Reply(string version, string md5 = null) => File.WriteAllText(Path.Combine(SiteDir, "alarm", "stable.txt"),
            version + "\nalarm/AlarmSetup.exe\nalarm/notes.txt\n2026-12-01\n" + (md5 ?? BitConverter.ToString(MD5.Create().ComputeHash(Setup)).Replace("-", "")) + "\n");

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        static void Invoke<T>(T o, string method, object arg) => typeof(T).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new[] { arg });
        static void Press(Form f, string button) => f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        static object Setting(string name) => Registry.CurrentUser.OpenSubKey("SOFTWARE\\Alarm").GetValue(name);

        /// <summary>Runs the action; when a dialog of type T shows, hands it to use, which must close it.</summary>
        static void With<T>(Action action, Action<T> use, bool mustShow = true) where T : Form
        {
            bool shown = false;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null || shown) return;
                shown = true;
                use(dialog);
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
            Assert.True(shown || !mustShow, typeof(T).Name + " did not show");
        }

        [Fact]
        public void Options_Save_KeepsAndAppliesThem_ARingingAlarmSwitchesToTheBeeper()
        {
            Start(false, true, "Fade Music", 0);
            GoOff();
            With<Alarm.Forms.Options>(() => Click("Options_Click"), o =>
            {
                Field<CheckBox>(o, "minuteCheckBox").Checked = true;
                Field<TextBox>(o, "snoozeTimeTextBox").Text = "12";
                Field<CheckBox>(o, "useBeepCheckBox").Checked = true;
                Press(o, "Save");
            });
            Assert.Equal(new object[] { 12, 1, 1 }, new[] { Setting("Snooze Time"), Setting("Display All Minutes"), Setting("Use Beeping Instead") });
            Assert.Equal(60, Get<ComboBox>("alarmMinuteComboBox").Items.Count);
            Assert.True(Get<System.Windows.Forms.Timer>("beeper").Enabled);
            Assert.Contains("stop AlarmMedia -> 0", Commands);
        }

        [Theory]
        [InlineData("allowSnoozeCheckBox", "snoozeTimeTextBox", "1", "Invalid Snooze Time")]
        [InlineData("changeOpacityCheckBox", "opacityTextBox", "x", "Invalid Opacity")]
        [InlineData("cbEnableLauncher", "txtApplication", "/no/such.exe", "Filename Error")]
        public void Options_BadValue_ShowsItsError_CancelKeepsTheSettings(string box, string field, string value, string caption)
        {
            Start(false, true, "Snooze Time", 9);
            With<Alarm.Forms.Options>(() => Click("Options_Click"), o =>
            {
                Field<CheckBox>(o, box).Checked = true;
                Field<TextBox>(o, field).Text = value;
                Field<CheckBox>(o, "minuteCheckBox").Checked = true;
                Assert.Equal(new[] { caption }, Answer(() => Press(o, "Save"), "OK"));
                Assert.Equal("", Field<TextBox>(o, field).Text);
                Press(o, "Cancel");
            });
            Assert.Equal(9, AlarmRegistry.GetSnoozeTime());
            Assert.False(AlarmRegistry.GetDisplayAllMinutePossibilities());
            Assert.Equal(4, Get<ComboBox>("alarmMinuteComboBox").Items.Count);
        }

        [Fact]
        public void Options_EnableBoxesEnableTheirFields_SetDefaultsAsksFirst()
        {
            Start(false, true, "Snooze Time", 12);
            With<Alarm.Forms.Options>(() => Click("Options_Click"), o =>
            {
                Assert.False(Field<TextBox>(o, "opacityTextBox").Enabled);
                Field<CheckBox>(o, "changeOpacityCheckBox").Checked = true;
                Field<CheckBox>(o, "allowSnoozeCheckBox").Checked = false;
                Field<CheckBox>(o, "cbEnableLauncher").Checked = true;
                Assert.Equal(new[] { true, false, false, true }, new[] { Field<TextBox>(o, "opacityTextBox").Enabled,
                    Field<TextBox>(o, "snoozeTimeTextBox").Enabled, Field<CheckBox>(o, "allowAutoSnoozeCheckBox").Enabled, Field<Button>(o, "btnBrowse").Enabled });
                Answer(() => Press(o, "Set Defaults"), "No");
                Assert.Equal("12", Field<TextBox>(o, "snoozeTimeTextBox").Text);
                Answer(() => Press(o, "Set Defaults"), "Yes");
                Assert.Equal("7", Field<TextBox>(o, "snoozeTimeTextBox").Text);
                Assert.True(Field<TextBox>(o, "snoozeTimeTextBox").Enabled);
                Press(o, "Cancel");
            });
        }

        [Fact]
        public void PlaylistEditor_AddedSongsPlayAtTheAlarm()
        {
            Start(false, false, "Fade Music", 0);
            With<PlaylistEditor>(() => Click("PlaylistEditor_Click"), p => { Invoke(p, "AddSongs", Songs); Press(p, "OK"); });
            Assert.Equal(Songs, Playlist.Songs);
            Assert.True(Get<ToolStripMenuItem>("newSongToolStripMenuItem").Enabled);
            GoOff();
            Assert.Contains("play AlarmMedia -> 0", Commands);
            Assert.False(Get<System.Windows.Forms.Timer>("beeper").Enabled);
        }

        [Fact]
        public void PlaylistEditor_RefusesABadFile_EmptiedWhileRingingTheBeeperTakesOver()
        {
            Start();
            GoOff();
            string wav = Path.Combine(Dir, "three.wav");
            File.WriteAllBytes(wav, new byte[10]);
            With<PlaylistEditor>(() => Click("PlaylistEditor_Click"), p =>
            {
                Assert.Equal(new[] { "Invalid Media File" }, Answer(() => Invoke(p, "AddSongs", new[] { wav }), "OK"));
                ListBox list = Field<ListBox>(p, "songsListBox");
                Assert.Equal(2, list.Items.Count);
                list.SetSelected(0, true);
                list.SetSelected(1, true);
                Press(p, "Remove");
                Press(p, "OK");
            });
            Assert.Empty(Playlist.Songs);
            Assert.True(Get<System.Windows.Forms.Timer>("beeper").Enabled);
            Assert.False(Get<ToolStripMenuItem>("newSongToolStripMenuItem").Enabled);
        }

        [Fact]
        public void ChangeTheme_AppliesAndSavesAPresetOrTheCustomColours()
        {
            Start();
            With<ThemeSelect>(() => Click("ChangeTheme_Click"), t => { Field<ComboBox>(t, "themeComboBox").SelectedItem = "Organic"; Press(t, "OK"); });
            Assert.Equal(Color.FromArgb(0, 64, 64).ToArgb(), form.BackColor.ToArgb());
            Assert.Equal(9, Setting("Selected Theme"));
            With<ThemeSelect>(() => Click("ChangeTheme_Click"), t =>
            {
                Field<Color[]>(t, "customColors")[0] = Color.Maroon;
                Field<ComboBox>(t, "themeComboBox").SelectedItem = "Custom";
                Press(t, "OK");
            });
            Assert.Equal(Color.Maroon.ToArgb(), form.BackColor.ToArgb());
            Assert.Equal(new object[] { 2, Color.Maroon.ToArgb() }, new[] { Setting("Selected Theme"), Setting("Form Background Color") });
        }

        [Fact]
        public void CheckForUpdates_Download_SavesTheCheckedFileAndClosesTheWindow()
        {
            Start();
            form.Show();
            Reply("3.6.0");
            With<Update>(() => Click("CheckForUpdates_Click"), u =>
            {
                Assert.Contains("3.6.0", u.Controls.OfType<Label>().Single().Text);
                Assert.Contains("2026-12-01", u.Controls.OfType<Label>().Single().Text);
                Assert.Equal("Fixes the snooze.", u.Controls.OfType<TextBox>().Single().Text);
                Press(u, "Download");
            });
            Assert.Equal(Setup, File.ReadAllBytes(Update.LocalFile));
            Assert.True(AlarmMain.patchToApply);
            Assert.True(form.IsDisposed);
            AlarmMain.patchToApply = false;
        }

        [Fact]
        public void CheckForUpdates_Md5Mismatch_KeepsNothing()
        {
            Start();
            Reply("3.6.0", "00000000000000000000000000000000");
            With<Update>(() => Click("CheckForUpdates_Click"), u =>
            {
                File.Delete(Update.LocalFile);
                Assert.Equal(new[] { "Damaged Download" }, Answer(() => Press(u, "Download"), "OK"));
                Press(u, "Later");
            });
            Assert.False(File.Exists(Update.LocalFile));
            Assert.False(AlarmMain.patchToApply);
            Assert.False(form.IsDisposed);
        }

        [Theory]
        [InlineData(true, "No Update Available")]
        [InlineData(false, "Update Check Failed")]
        public void CheckForUpdates_NoUpdateOrNoSite_SaysSo(bool reachable, string caption)
        {
            Start();
            Reply("3.5.5");
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            if (!reachable) WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try { Assert.Equal(new[] { caption }, Answer(() => Click("CheckForUpdates_Click"), "OK")); }
            finally { WebRequest.DefaultWebProxy = proxy; }
        }

        [Fact]
        public void Start_ChecksForUpdatesWhenDue()
        {
            Reply("3.5.5");
            lock (Site.Log) Site.Log.Clear();
            Start(false, true, "Check For Updates", 1, "Update Occurrence", 0);
            form.Show();
            Assert.True(AlarmMain.updater.Join(10000));
            Assert.Contains("GET /update.php?branch=stable&version=355 200", Site.Log);
            Assert.Equal(UpdateCheck.CreateUpdateTimeID(), AlarmRegistry.GetLastUpdateCheck());
        }

        [Fact]
        public void MorningReminder_AskedAtSet_ShownFromTheLinkWhileRinging()
        {
            Start(false, true, "Use Morning Reminder", 1);
            form.Show();
            With<MorningReminder>(GoOff, m => { Field<TextBox>(m, "reminderTextBox").Text = "Take the bins out."; Press(m, "OK"); });
            Assert.Equal("Take the bins out.", Setting("Morning Reminder Text"));
            Tick();
            Assert.True(Get<LinkLabel>("morningReminderLinkLabel").Visible);
            With<MorningReminderDisplay>(() => Call("MorningReminderAlert_LinkClicked", null, null), d =>
            {
                Assert.Equal("Take the bins out.", d.Controls.OfType<TextBox>().Single().Text);
                Press(d, "OK");
            });
        }

        [Fact]
        public void About_ShowsNameAndVersion_BugReportWithoutAMailProgramSaysSo()
        {
            Start();
            With<About>(() => Click("About_Click"), a => { Assert.Equal("Alarm 3.5.5", a.Controls.OfType<Label>().Single().Text); Press(a, "OK"); });
            With<BugReport>(() => Click("reportABugToolStripMenuItem_Click"), b =>
            {
                b.Controls.OfType<TextBox>().Single().Text = "It stops.";
                Assert.Equal(new[] { "Unable to Send" }, Answer(() => Press(b, "Send"), "OK"));
                Press(b, "Cancel");
            });
        }

        [Fact]
        public void Wizard_ShowWizard_ChoosesTheMusicOnce()
        {
            With<Alarm.Forms.SelectMedia>(() => With<Alarm.Forms.WindowsUpdate>(() => Start(false, false, "Show Wizard", 1), w => Press(w, "OK"), false),
                s => { Invoke((PlaylistEditor)s, "AddSongs", new[] { Songs[1] }); Press(s, "OK"); });
            Assert.Equal(new[] { Songs[1] }, Playlist.Songs);
            Assert.Equal(0, Setting("Show Wizard"));
        }

        [Fact]
        public void WizardWindowsUpdateStep_StoresTheChoice()
        {
            AlarmRegistry.SetPreventWindowsUpdateRestart(true);
            With<Alarm.Forms.WindowsUpdate>(() => new Alarm.Forms.WindowsUpdate().ShowDialog(), w =>
            {
                w.Controls.OfType<CheckBox>().Single().Checked = false;
                Press(w, "OK");
            });
            Assert.False(AlarmRegistry.GetPreventWindowsUpdateRestart());
        }
    }
}
