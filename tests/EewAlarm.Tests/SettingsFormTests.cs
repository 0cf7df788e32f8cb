using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alerts;
using Stubs.SmtpSink;
using Xunit;

namespace EewAlarm.Tests
{
	/// <summary>
	/// The settings screen as the tray's settings item opens it.
	/// </summary>
	public partial class AlarmTests
	{
		private static void Pump(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(done());
		}

		private static SettingsForm OpenFromTray(AppModel settings)
		{
			AppStartup.SetMessageService(new MessageService());
			AppStartup.Settings = settings;
			AppStartup.Notifications = NotifierFactory.Create();
			AppStartup.Controller = new AlarmController(settings, new HistoryStore());
			AppStartup.Notifications.SettingsItem.PerformClick();
			return Loaded(AppStartup.Controller.SettingsScreen);
		}

		private static SettingsForm Loaded(SettingsForm form)
		{
			Pump(() => form.Visible && form.deviceComboBox.SelectedIndex == 0);
			return form;
		}

		private static void CloseAll(SettingsForm form)
		{
			form.Dispose();
			AppStartup.Controller.Stop();
			AppStartup.Controller = null;
		}

		private static Button FindButton(Control parent, string text)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button && control.Text == text) return (Button)control;
				Button found = FindButton(control, text);
				if (found != null) return found;
			}
			return null;
		}

		private static void ShowPageOf(Control control)
		{
			while (!(control is TabPage)) control = control.Parent;
			((TabControl)control.Parent).SelectedTab = (TabPage)control;
		}

		/// <summary>
		/// Answers the dialogs that open, one step at a time: a button's text, or null to close
		/// the window. Returns the texts the answered windows hold.
		/// </summary>
		private static Thread Answer(string[] titles, string[] buttons, System.Collections.Generic.List<string> seen)
		{
			Thread thread = new Thread(() =>
			{
				for (int step = 0, waited = 0; step < titles.Length && waited < 20000; waited += 100)
				{
					Thread.Sleep(100);
					Form box = null;
					try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == titles[step] && f.Visible); } catch (InvalidOperationException) { }
					if (box == null) continue;
					seen.Add(string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))));
					Button button = buttons[step] == null ? null : FindButton(box, buttons[step]);
					box.Invoke(new MethodInvoker(() => { if (button != null) button.PerformClick(); else box.Close(); }));
					step++;
				}
			}) { IsBackground = true };
			thread.Start();
			return thread;
		}

		private static object Shown(object control)
		{
			if (control is CheckBox) return ((CheckBox)control).Checked;
			if (control is TextBox) return ((TextBox)control).Text;
			if (control is TrackBar) return ((TrackBar)control).Value;
			if (control is NumericUpDown) return ((NumericUpDown)control).Value;
			if (control is ComboBox) return ((ComboBox)control).SelectedIndex;
			return null;
		}

		private static void Change(object control, int index)
		{
			if (control is CheckBox) ((CheckBox)control).Checked = !((CheckBox)control).Checked;
			// The feed and bridge addresses are IP addresses; the other boxes also take a number.
			if (control is TextBox) ((TextBox)control).Text = index == 50 || index == 67 || index == 122 ? "127.0.0.1" : "1234";
			if (control is TrackBar) ((TrackBar)control).Value = 37;
			if (control is NumericUpDown) ((NumericUpDown)control).Value = ((NumericUpDown)control).Minimum + 3;
			if (control is ComboBox) ((ComboBox)control).SelectedIndex = ((ComboBox)control).Items.Count - 1;
		}

		[Fact]
		public void SettingsItem_OpensTheScreenOnACopyFilledFromTheSettings()
		{
			AppModel settings = new AppModel();
			settings.Sound.SetPath(2, 10, "c.wav"); settings.Sound.SoundVolumesToIs[10] = 55; settings.wx.cox = 9100; settings.Mail.bwh = "to@example.com";
			settings.Mail.bwp = 5; settings.General.LogEnabled = true; settings.General.PollInterval = 3; settings.Hue.Secure = true;
			settings.wt.exe = AlertFlags.First; settings.wj.bcg = NotifyFlags.Sixth; settings.wl.bao = 6; settings.wp.buv = 135; settings.wu.cch = true;
			settings.wu.cci = "/out"; settings.Hue.Lights[4].Defined = false; settings.wi.cec = 2.7;
			SettingsForm form = OpenFromTray(settings);

			Assert.NotSame(settings, form.CurrentSettings);
			Assert.Equal("c.wav", form.soundFileTextBox33.Text);
			Assert.Equal(55, form.volumeTrackBar11.Value);
			Assert.Equal("55", form.volumeLabel11.Text);
			Assert.Equal("9100", form.optionControl52.Text);
			Assert.Equal("to@example.com", form.optionControl126.Text);
			Assert.Equal(0, form.mailComboBox1.SelectedIndex);
			Assert.Equal(0, form.CurrentSettings.Mail.bwp);
			Assert.True(form.logEnabledCheckBox.Checked && form.secureCheckBox.Checked);
			Assert.Equal(2, form.pollIntervalComboBox.SelectedIndex);
			Assert.True(((CheckBox)form.optionControl78).Checked && ((CheckBox)form.optionControl98).Checked);
			Assert.False(((CheckBox)form.optionControl79).Checked || ((CheckBox)form.optionControl93).Checked);
			Assert.True(form.choiceRadioButton7.Checked);
			Assert.Equal(new decimal[] { 2, 15 }, new[] { form.minutesUpDown1.Value, form.secondsUpDown1.Value });
			// From slot 98 on, each control holds its own value (ControlKinds had one "chBox" too few).
			Assert.True(((CheckBox)form.optionControl99).Checked);
			Assert.Equal("/out", form.outputFolderTextBox.Text);
			Assert.Equal(CheckState.Indeterminate, form.lightCheckBox5.CheckState);
			Assert.Equal("2.5", form.scaleComboBox.SelectedItem);
			CloseAll(form);
		}

		[Fact]
		public void SlotControls_WriteTheSlotsTheirTagsName()
		{
			SettingsForm form = OpenFromTray(new AppModel());
			AppModel s = form.CurrentSettings;
			for (int i = 0; i < 33; i++)
			{
				((CheckBox)form.soundCheckBoxes[i]).Checked = true;
				((TextBox)form.soundFileTextBoxes[i]).Text = "s" + i;
				((CheckBox)form.extraCheckBoxes[i]).Checked = true;
				((TrackBar)form.extraTrackBars[i]).Value = i + 1;
				((CheckBox)form.lightCheckBoxes[i]).CheckState = CheckState.Checked;
				Assert.True(s.Sound.SoundEnabled[i] && s.Sound.VsEnabledToIs[i] && s.Hue.Lights[i].Enabled && s.Hue.Lights[i].Defined);
				Assert.Equal("s" + i, s.Sound.SoundPaths[i]);
				Assert.Equal(i + 1, s.Sound.VsVolumeToIs[i]);
			}
			Assert.Equal(new[] { "1", "33" }, new[] { form.extraValueLabel1.Text, form.extraValueLabel33.Text });
			for (int i = 0; i < 11; i++)
			{
				((TrackBar)form.volumeTrackBars[i]).Value = i + 1;
				((CheckBox)form.mailCheckBoxes[i]).Checked = true;
				((TextBox)form.mailTextBoxes[i]).Text = "m" + i;
				Assert.True(s.Mail.bxa[i]);
				Assert.Equal("m" + i, s.Mail.bxc[i]);
			}
			Assert.Equal(Enumerable.Range(1, 11), s.Sound.SoundVolumesToIs);
			for (int i = 0; i < 3; i++) ((TrackBar)form.levelTrackBars[i]).Value = 10 * i + 5;
			Assert.Equal(new[] { 5, 15, 25 }, s.Sound.SoundVolumesToStage);
			// A dropped file lands in the box it is dropped on.
			DataObject data = new DataObject(DataFormats.FileDrop, new[] { "/snd/drop.wav", "/snd/other.wav" });
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.soundFileTextBox32, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy) });
			Assert.Equal("/snd/drop.wav", s.Sound.GetPath(1, 10));
			form.minutesUpDown9.Value = 2; form.secondsUpDown9.Value = 5;
			Assert.Equal(125, s.wr.civ);
			form.minutesUpDown9.Value = 0; form.secondsUpDown9.Value = 0;
			Assert.Equal(1, s.wr.civ);
			((NumericUpDown)form.optionControl62).Value = 22; ((NumericUpDown)form.optionControl63).Value = 30;
			((NumericUpDown)form.optionControl64).Value = 6; ((NumericUpDown)form.optionControl65).Value = 15;
			Assert.Equal(new[] { 22, 30, 6, 15 }, s.Sound.SleepmodeDurations);
			form.valueComboBox1.SelectedItem = "7"; form.valueComboBox2.SelectedItem = "3";
			Assert.Equal(new[] { 7, 3 }, s.Sound.VsCdIntervals);
			((NumericUpDown)form.optionControl25).Value = 9;
			Assert.Equal(new[] { 2, 9 }, s.Sound.VsAddIsToCdIntervals);
			((CheckBox)form.optionControl10).Checked = true;
			Assert.Equal(new[] { false, false, true }, s.Sound.VsEnabled);
			ShowPageOf(form.choiceRadioButton4);
			form.choiceRadioButton4.PerformClick();
			Assert.Equal(3, s.wl.bao);
			((CheckBox)form.optionControl82).Checked = true; ((CheckBox)form.optionControl94).Checked = true;
			Assert.Equal(AlertFlags.Fifth, s.wt.exe);
			Assert.Equal(NotifyFlags.Second, s.wj.bcg);
			CloseAll(form);
		}

		[Fact]
		public void Ok_AppliesAndSavesEveryControlKind_AndTheNextOpeningShowsThem()
		{
			SettingsForm form = OpenFromTray(new AppModel());
			System.Net.Sockets.TcpListener feed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			feed.Start();
			object[] edited = new object[form.optionControls.Length];
			for (int i = 0; i < edited.Length; i++)
			{
				Change(form.optionControls[i], i);
				// Feed A's port: a server of this test's.
				if (i == 51) form.optionControl52.Text = ((System.Net.IPEndPoint)feed.LocalEndpoint).Port.ToString();
				edited[i] = Shown(form.optionControls[i]);
			}
			FindButton(form, "OK").PerformClick();
			Pump(() => AppStartup.Settings.Sound.SoundVolumeToAll == 37);
			lock (AppStartup.Settings) { }
			Assert.False(form.Visible);
			Assert.Same(AppStartup.Settings, AppStartup.Controller.Settings);
			// The running alarm connects to the feed server it was given.
			Assert.True(feed.AcceptTcpClientAsync().Wait(10000));
			feed.Stop();

			SettingsForm reopened = new SettingsForm();
			reopened.ApplySettingsAsync(SettingsLoader.Load(), null, null);
			Loaded(reopened);
			for (int i = 0; i < edited.Length; i++)
			{
				Assert.True(Equals(edited[i], Shown(reopened.optionControls[i])), "slot " + i);
			}
			reopened.Dispose();
			CloseAll(form);
		}

		[Fact]
		public void CancelAndCloseBox_LeaveTheSettingsAsTheyWere()
		{
			AppModel settings = new AppModel();
			settings.wx.cox = 9100;
			SettingsForm form = OpenFromTray(settings);
			form.optionControl52.Text = "7777";
			FindButton(form, "キャンセル").PerformClick();
			Assert.False(form.Visible);
			Assert.Null(form.CurrentSettings);
			AppStartup.Notifications.SettingsItem.PerformClick();
			Pump(() => form.Visible && form.optionControl52.Text == "9100");
			form.optionControl52.Text = "5555";
			form.Close();
			Assert.False(form.Visible || form.IsDisposed);
			Assert.Equal(9100, AppStartup.Settings.wx.cox);
			Assert.False(File.Exists(AppEnvironment.SettingsPath));
			CloseAll(form);
		}

		[Fact]
		public void FolderBrowse_RefusesAFolderThatCannotBeWritten()
		{
			AppModel settings = new AppModel();
			settings.wo.cug = "/proc";
			SettingsForm form = OpenFromTray(settings);
			Button browse = form.logFolderTextBox.Parent.Controls.OfType<Button>().First(b => b.Top == form.logFolderTextBox.Top - 1);
			ShowPageOf(browse);
			System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
			// OK on the unwritable folder: the error, then the dialog again, cancelled.
			Thread answers = Answer(new[] { "Browse For Folder", "緊急地震速報アラーム+ エラー", "Browse For Folder" }, new[] { "OK", null, "Cancel" }, seen);
			browse.PerformClick();
			answers.Join();
			Assert.Equal(3, seen.Count);
			Assert.Contains("指定されたフォルダに書き込めません。", seen[1]);
			Assert.Equal("/proc", form.CurrentSettings.wo.cug);
			// A writable folder is taken at once.
			form.logFolderTextBox.Text = folder;
			seen.Clear();
			answers = Answer(new[] { "Browse For Folder" }, new[] { "OK" }, seen);
			browse.PerformClick();
			answers.Join();
			Assert.Single(seen);
			Assert.Equal(folder, form.CurrentSettings.wo.cug);
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text != form.Text);
			CloseAll(form);
		}

		[Fact]
		public void MailTestButton_SendsOneMailToTheSink_AndSaysWhetherItWent()
		{
			string mails = Path.Combine(folder, "mail");
			System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
			SettingsForm form;
			using (SmtpSink sink = new SmtpSink(mails))
			{
				AppModel settings = new AppModel();
				settings.Mail = MailTests.MailSettings(sink.Port);
				form = OpenFromTray(settings);
				ShowPageOf(form.testMailButton);
				Thread answers = Answer(new[] { MessageService.DefaultTitle }, new string[] { null }, seen);
				form.testMailButton.PerformClick();
				answers.Join();
			}
			Assert.Single(Directory.GetFiles(mails));
			Assert.Contains("X-Envelope-To: a@example.com", File.ReadAllText(Directory.GetFiles(mails)[0]));
			Assert.Contains("テストメールを送信しました。", seen[0]);
			// With the server gone, the box says so and the reason is in the log.
			Thread again = Answer(new[] { MessageService.DefaultTitle }, new string[] { null }, seen);
			form.testMailButton.PerformClick();
			again.Join();
			Assert.Contains("テストメールを送信できませんでした。", seen[1]);
			Assert.True(form.testMailButton.Enabled);
			AppStartup.Controller.Log.RequestRefresh();
			Assert.Contains("エラー: メールを送信できませんでした。", AppStartup.Controller.Log.Controls[0].Text);
			Assert.Single(Directory.GetFiles(mails));
			CloseAll(form);
		}
	}
}
