using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alarm;
using Alarm.Core;
using Microsoft.Win32;
using Xunit;

namespace AlarmClock.Tests
{
    /// <summary>
    /// Drives the main window (AlarmMain, as Program.Main creates it) and the Alarm.Core classes it
    /// joins, through its own handlers, against the winmm stand-in's log. App data goes to a temp
    /// folder (XDG_CONFIG_HOME); settings to the clock's own registry key, HKCU\SOFTWARE\Alarm.
    /// </summary>
    public partial class AlarmMainTests : IDisposable
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "alarmclock-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string Log = Path.Combine(Dir, "winmm.log");
        static readonly string[] Songs = { Path.Combine(Dir, "one.mp3"), Path.Combine(Dir, "two.mp3") };
        AlarmMain form;

        static AlarmMainTests()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Dir, "config"));
            Environment.SetEnvironmentVariable("WINMM_STUB_LOG", Log);
            // 160000 bytes play 10 s for the stand-in (128 kbit/s).
            foreach (string song in Songs) File.WriteAllBytes(song, new byte[160000]);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(Dir, true);
        }

        static string AppData => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Alarm";

        /// <summary>Fresh settings (update checks off) plus the given values, a two-song playlist or none, then the window.</summary>
        AlarmMain Start(bool tray = false, bool songs = true, params object[] settings)
        {
            RegistryKey software = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
            software.DeleteSubKeyTree("Alarm", false);
            RegistryKey key = software.CreateSubKey("Alarm");
            key.SetValue("Check For Updates", 0);
            for (int i = 0; i < settings.Length; i += 2) key.SetValue((string)settings[i], settings[i + 1]);
            key.Close();
            Playlist.Songs = new List<string>();
            Directory.CreateDirectory(AppData);
            if (songs) File.WriteAllLines(AppData + "\\alrm.playlist", Songs);
            else File.Delete(AppData + "\\alrm.playlist");
            File.WriteAllText(Log, "");
            form = new AlarmMain(tray);
            // The tests tick the state checker themselves.
            Get<System.Windows.Forms.Timer>("stateChecker").Enabled = false;
            return form;
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) Call("Main_FormClosed", form, new FormClosedEventArgs(CloseReason.UserClosing));
        }

        T Get<T>(string field) => (T)typeof(AlarmMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        object Call(string method, params object[] args) => typeof(AlarmMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        void Click(string handler) => Call(handler, form, EventArgs.Empty);
        void Tick() => Click("StateChecker_Run");
        Enums.State State => Get<Enums.State>("AlarmState");
        Clock Alarm => Get<Clock>("alarm");
        string Text(string control) => Get<Control>(control).Text;
        string[] Commands => File.ReadAllLines(Log).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
        static string At(int minutes) => DateTime.Now.AddMinutes(minutes).ToString("h:mm tt", CultureInfo.InvariantCulture);
        static string SavedTime => (string)Registry.CurrentUser.OpenSubKey("SOFTWARE\\Alarm").GetValue("Saved Time");

        static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(20)) Application.DoEvents();
        }

        /// <summary>Types a time into the three boxes and presses Set.</summary>
        void SetAlarm(string hour, string minute, string ampm)
        {
            Get<ComboBox>("alarmHourComboBox").Text = hour;
            Get<ComboBox>("alarmMinuteComboBox").Text = minute;
            Get<ComboBox>("alarmAMPMComboBox").Text = ampm;
            Click("Set_Click");
        }

        /// <summary>Sets the alarm for this minute and lets the state checker see it.</summary>
        void GoOff()
        {
            while (DateTime.Now.Second >= 55) Thread.Sleep(200);
            string[] now = At(0).Split(':', ' ');
            SetAlarm(now[0], now[1], now[2]);
            Tick();
        }

        /// <summary>Runs the action, pressing the given buttons in the message boxes it shows; returns their captions.</summary>
        static List<string> Answer(Action action, params string[] buttons)
        {
            var captions = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox") && f.Visible);
                if (box == null || captions.Count >= buttons.Length) return;
                Button b = box.Controls.OfType<Button>().First(x => x.Text.Replace("&", "") == buttons[captions.Count]);
                captions.Add(box.Text);
                b.PerformClick();
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
            return captions;
        }

        [Theory]
        [InlineData("7:05 PM", true)]
        [InlineData("13:05 PM", false)]
        [InlineData("7:5 PM", false)]
        public void Start_LoadsPlaylistAndRestoresTheSavedTime(string saved, bool restored)
        {
            Start(false, true, "Restore Last Alarm Time", 1, "Saved Time", saved);
            Assert.Equal(restored ? Enums.State.Set : Enums.State.NotSet, State);
            if (restored)
                Assert.Equal(new[] { "7", "05", "PM", "7:05 PM" }, new[] { Text("alarmHourComboBox"), Text("alarmMinuteComboBox"), Text("alarmAMPMComboBox"), Text("bigTimeLabel") });
            Assert.Contains(Commands, c => c.StartsWith("open \"" + Dir) && c.EndsWith("alias AlarmMedia -> 0"));
            Assert.True(Get<ToolStripMenuItem>("newSongToolStripMenuItem").Enabled);
        }

        [Fact]
        public void Start_ShowsTheClockInAFontThatFits()
        {
            Start();
            form.Show();
            Pump(300);
            Label clock = Get<Label>("bigTimeLabel");
            Assert.Matches(@"^\d{1,2}:\d\d [AP]M$", clock.Text);
            Assert.True(TextRenderer.MeasureText(clock.Text, clock.Font).Height <= clock.Height, clock.Font.ToString());
        }

        const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>Runs the action with HKCU's Run key there, as on Windows (a fresh machine here has none, which reads as a restricted user).</summary>
        static void WithRunKey(Action action)
        {
            bool had = Registry.CurrentUser.OpenSubKey(RunKey) != null;
            Registry.CurrentUser.CreateSubKey(RunKey).Close();
            try { action(); }
            finally { if (!had) Registry.CurrentUser.DeleteSubKeyTree(RunKey); }
        }

        [Fact]
        public void FirstStart_WithoutTheSettingsKey_KeepsTheDefaults()
        {
            WithRunKey(() =>
            {
                Registry.CurrentUser.OpenSubKey("SOFTWARE", true).DeleteSubKeyTree("Alarm", false);
                AlarmRegistry.Load();
                Assert.False(AlarmRegistry.IsRestrictedUser);
                Assert.True(AlarmRegistry.GetPreventWindowsUpdateRestart());
                AlarmRegistry.PreventWindowsUpdateRestart(false); // the HKLM value goes again, as at the clock's exit
            });
        }

        [Fact]
        public void Start_WithoutAdministratorRights_TheRunEntryFollowsTheSetting()
        {
            WithRunKey(() =>
            {
                Registry.CurrentUser.OpenSubKey("SOFTWARE", true).DeleteSubKeyTree("Alarm", false);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Alarm")) key.SetValue("Start With Windows", 1);
                // HKLM (Mono's machine store, read once per domain) under a file: its writes fail, as without administrator rights
                string file = Path.Combine(Dir, "machine"), old = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
                File.WriteAllText(file, "");
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(file, "registry"));
                AppDomain user = AppDomain.CreateDomain("user", null, AppDomain.CurrentDomain.SetupInformation);
                try { user.DoCallBack(UserWithoutAdministratorRights.Start); }
                finally { Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", old); }
                Assert.Equal(new object[] { true, true }, new[] { user.GetData("restricted"), user.GetData("run") });
                AppDomain.Unload(user);
            });
        }

        [Fact]
        public void StartInTray_MinimizesWithoutTaskbarButtonOrBalloon()
        {
            Start(true);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            Assert.False(form.ShowInTaskbar);
            Assert.True(string.IsNullOrEmpty(Get<NotifyIcon>("trayIcon").BalloonTipText));
        }

        [Fact]
        public void Set_ValidTime_SetsAndSavesIt()
        {
            Start();
            SetAlarm("7", "30", "pm");
            Assert.Equal(Enums.State.Set, State);
            Assert.Equal("7:30 PM", Alarm.ToString());
            Assert.Equal("7:30 PM", SavedTime);
            Assert.False(Get<Button>("setButton").Enabled);
        }

        [Theory]
        [InlineData("13", "30", "AM", "Invalid Hour!", "alarmHourComboBox")]
        [InlineData("0", "30", "AM", "Invalid Hour!", "alarmHourComboBox")]
        [InlineData("7", "60", "AM", "Invalid Minute!", "alarmMinuteComboBox")]
        [InlineData("7", "x", "AM", "Invalid Minute!", "alarmMinuteComboBox")]
        [InlineData("7", "30", "XM", "Invalid Time of Day!", "alarmAMPMComboBox")]
        public void Set_InvalidField_ShowsItsErrorAndClearsIt(string hour, string minute, string ampm, string caption, string box)
        {
            Start();
            Assert.Equal(new[] { caption }, Answer(() => SetAlarm(hour, minute, ampm), "OK"));
            Assert.Equal("", Text(box));
            Assert.Equal(Enums.State.NotSet, State);
        }

        [Fact]
        public void GoingOff_PlaysASongFadingIn_ShowsTheWindowAndSnooze()
        {
            Start(false, true, "Fade Music Time", 1);
            // in the tray (its menu's Minimize to Tray), where Mono reads the window as normal
            form.Show();
            Click("Restore_Click");
            GoOff();
            // the state checker's next tick comes before the fader's first (10 s fade: 500 ms) and must find the song playing
            Tick();
            // the fade-in timer steps the volume up; under load it may take longer than its nominal 1.5 s
            for (int i = 0; i < 50 && !Commands.Contains("setaudio AlarmMedia volume to 100 -> 0"); i++) Pump(100);
            Assert.Equal(Enums.State.GoingOff, State);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.True(form.ShowInTaskbar);
            Assert.Equal("Snooze", Text("setButton"));
            string[] log = Commands;
            int play = Array.IndexOf(log, "play AlarmMedia -> 0");
            Assert.True(play > 0 && log.Take(play).Any(c => c.StartsWith("open")), string.Join("\n", log));
            Assert.Contains("setaudio AlarmMedia volume to 50 -> 0", log.Skip(play));
            Assert.Contains("setaudio AlarmMedia volume to 100 -> 0", log.Skip(play));
        }

        [Theory]
        [InlineData(false, 0)]
        [InlineData(true, 1)]
        public void GoingOff_WithNoSongsOrBeepingChosen_Beeps(bool songs, int beepInstead)
        {
            Start(false, songs, "Use Beeping Instead", beepInstead);
            GoOff();
            Assert.Equal(Enums.State.GoingOff, State);
            Assert.True(Get<System.Windows.Forms.Timer>("beeper").Enabled);
            Assert.DoesNotContain("play AlarmMedia -> 0", Commands);
        }

        [Fact]
        public void GoingOff_SongEnded_NextSongPlays()
        {
            Start(false, true, "Fade Music", 0);
            GoOff();
            Get<Media>("media").Stop();
            File.WriteAllText(Log, "");
            Tick();
            Assert.Equal(new[] { "close", "open", "setaudio", "play" }, Commands.Where(c => !c.StartsWith("status")).Select(c => c.Split(' ')[0]));
        }

        [Fact]
        public void Snooze_StopsTheSongAndSetsTheAlarmSnoozeTimeAhead()
        {
            Start(false, true, "Snooze Time", 5);
            GoOff();
            Pump(400);
            Click("Set_Click");
            Assert.Equal(Enums.State.Set, State);
            Assert.Equal(At(5), Alarm.ToString());
            Assert.Contains("stop AlarmMedia -> 0", Commands);
        }

        [Fact]
        public void SetButtonWithoutSnooze_TurnsOff_AndTheAlarmIsSetAgainAfterItsMinute()
        {
            Start(false, true, "Allow Snooze", 0);
            GoOff();
            Assert.Equal("Turn Off", Text("setButton"));
            Click("Set_Click");
            Assert.Equal(Enums.State.TurnedOff, State);
            Tick();
            Assert.Equal(Enums.State.TurnedOff, State);
            Alarm.SetMinute((Alarm.GetMinute() + 1) % 60);
            Tick();
            Assert.Equal(Enums.State.Set, State);
        }

        [Fact]
        public void TurnOffMenu_PutsTheSnoozedAlarmBackToTheSetTime()
        {
            Start();
            GoOff();
            string set = Alarm.ToString();
            Call("DoSnooze");
            Assert.NotEqual(set, Alarm.ToString());
            Click("TurnOff_Click");
            Assert.Equal(Enums.State.TurnedOff, State);
            Assert.Equal(set, Alarm.ToString());
        }

        [Fact]
        public void Reset_ClearsTheAlarmAndTheSavedTime()
        {
            Start();
            SetAlarm("6", "15", "AM");
            Click("Reset_Click");
            Assert.Equal(Enums.State.NotSet, State);
            Assert.True(Get<ComboBox>("alarmHourComboBox").Enabled);
            Assert.Equal("", Text("alarmHourComboBox"));
            Assert.Equal("", SavedTime);
        }

        [Fact]
        public void AutoSnooze_SnoozesWhenTheMinutePasses_UpToItsMaximum()
        {
            Start(false, true, "Allow Auto Snooze", 1, "Maximum Auto Snoozes", 1);
            GoOff();
            Alarm.SetMinute((Alarm.GetMinute() + 59) % 60);
            Tick();
            Assert.Equal(Enums.State.Set, State);
            Assert.Equal(At(7), Alarm.ToString());
            Alarm.SetMinute(DateTime.Now.Minute);
            Alarm.SetHour(new Clock().GetHour());
            Tick();
            Alarm.SetMinute((Alarm.GetMinute() + 59) % 60);
            Tick();
            Assert.Equal(Enums.State.GoingOff, State);
        }

        [Fact]
        public void QuickAlarm_SetsTheAlarmMinutesAheadAndSavesIt()
        {
            Start();
            while (DateTime.Now.Second >= 58) Thread.Sleep(200);
            Click("QuickAlarmFortyFiveMinutes_Click");
            Assert.Equal(Enums.State.Set, State);
            Assert.Equal(At(45), Alarm.ToString());
            Assert.Equal(At(45), SavedTime);
            Assert.Equal(Alarm.GetMinuteAsStr(), Text("alarmMinuteComboBox"));
        }

        [Fact]
        public void QuickAlarm_WhenAnAlarmIsSet_AsksFirst()
        {
            Start();
            SetAlarm("6", "15", "AM");
            Assert.Equal(new[] { "Cancel Current Alarm?", "Cancelled" }, Answer(() => Click("QuickAlarmTenMinutes_Click"), "No", "OK"));
            Assert.Equal("6:15 AM", Alarm.ToString());
            Answer(() => Click("QuickAlarmTenMinutes_Click"), "Yes");
            Assert.NotEqual("6:15 AM", Alarm.ToString());
        }

        [Fact]
        public void TestMaxVolume_PlaysAboutTenSecondsThenStops()
        {
            Start();
            Click("TestVolume_Click");
            Assert.Equal("Stop Volume Test", Get<ToolStripMenuItem>("testVolumeToolStripMenuItem2").Text);
            Click("TestVolume_Run");
            Assert.Contains("play AlarmMedia -> 0", Commands);
            for (int i = 0; i <= 20; i++) Click("TestVolume_Run");
            Assert.False(Get<System.Windows.Forms.Timer>("testVolume").Enabled);
            Assert.Equal("Test Max Volume", Get<ToolStripMenuItem>("testVolumeToolStripMenuItem").Text);
            Assert.Equal("stop AlarmMedia -> 0", Commands.Last());
        }

        [Fact]
        public void TestMaxVolume_SecondClickStopsIt()
        {
            Start();
            Click("TestVolume_Click");
            Click("TestVolume_Run");
            Click("TestVolume_Click");
            Assert.False(Get<System.Windows.Forms.Timer>("testVolume").Enabled);
            Assert.Contains("stop AlarmMedia -> 0", Commands);
        }

        [Fact]
        public void NewSong_OpensTheNextSongAndKeepsPlaying()
        {
            Start(false, true, "Randomize Playlist", 0);
            Get<Media>("media").Play(false);
            Click("NewSong_Click");
            string[] log = Commands.Where(c => !c.StartsWith("status") && !c.StartsWith("setaudio")).ToArray();
            Assert.Equal(new[] { "play AlarmMedia -> 0", "stop AlarmMedia -> 0", "close AlarmMedia -> 0", "open \"" + Songs[1] + "\" alias AlarmMedia -> 0", "play AlarmMedia -> 0" }, log.Skip(1));
        }

        [Fact]
        public void RestartCurrentSong_ReopensItAndPlaysWhileGoingOff()
        {
            Start(false, true, "Fade Music", 0);
            GoOff();
            File.WriteAllText(Log, "");
            Click("RestartCurrentSong_Click");
            Assert.Equal(new[] { "close AlarmMedia -> 0", "open \"" + Playlist.Current + "\" alias AlarmMedia -> 0", "play AlarmMedia -> 0" },
                Commands.Where(c => !c.StartsWith("status") && !c.StartsWith("setaudio")));
        }

        [Fact]
        public void MinimizeToTray_HidesTheTaskbarButtonWithOneBalloon_DoubleClickRestores()
        {
            Start(false, true, "Minimize To Tray", 1);
            NotifyIcon tray = Get<NotifyIcon>("trayIcon");
            form.WindowState = FormWindowState.Minimized;
            Click("Main_Resize");
            Assert.False(form.ShowInTaskbar);
            Assert.Equal("The Alarm is Not Currently Set.", tray.BalloonTipText);
            tray.BalloonTipText = "";
            Call("ShowAlarm", false, false);
            Assert.Equal("", tray.BalloonTipText);
            Call("TrayIcon_DoubleClick", tray, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.True(form.ShowInTaskbar);
            Click("Restore_Click");
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            // a resize that reads normal while in the tray (as Mono's re-created window does) leaves it there; Restore brings it back
            form.Show();
            Pump(300);
            Assert.False(form.ShowInTaskbar);
            Assert.Equal("Restore", Get<ToolStripMenuItem>("restoreToolStripMenuItem").Text);
            Click("Restore_Click");
            Assert.True(form.ShowInTaskbar);
        }

        [Fact]
        public void Exit_SavesSettingsAndPlaylistAndClosesTheSong()
        {
            Start();
            Playlist.Songs = new List<string> { Songs[1] };
            AlarmMain closed = form;
            Call("Main_FormClosed", form, new FormClosedEventArgs(CloseReason.UserClosing));
            Assert.True(closed.IsDisposed);
            // a tray icon left shown keeps Mono's process from ending
            Assert.False(Get<NotifyIcon>("trayIcon").Visible);
            Assert.Equal(new[] { Songs[1] }, File.ReadAllLines(AppData + "\\alrm.playlist"));
            Assert.Equal(7, Registry.CurrentUser.OpenSubKey("SOFTWARE\\Alarm").GetValue("Snooze Time"));
            Assert.Equal("close AlarmMedia -> 0", Commands.Last());
        }
    }

    /// <summary>Runs in its own AppDomain: loads the settings, tells whether the Run entry followed them, and removes it again.</summary>
    static class UserWithoutAdministratorRights
    {
        public static void Start()
        {
            AlarmRegistry.Load();
            AppDomain.CurrentDomain.SetData("restricted", AlarmRegistry.IsRestrictedUser);
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
            {
                AppDomain.CurrentDomain.SetData("run", Application.ExecutablePath + " /t" == (string)run.GetValue("Alarm"));
                run.DeleteValue("Alarm", false);
            }
        }
    }
}
