using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Manager;
using Manager.Abstract.Task;
using Manager.Abstract.Task.Date;
using Manager.Client;
using Clock.Productivity;
using Clock.Productivity.General;
using Alarm.SourceCode;
using Xunit;
using static Reminder.Tests.ReminderTests;
using City = Manager.Abstract.TimeZone.CitiTimeZone;
using Phones = Reminder.PhoneList;

namespace Reminder.Tests
{
	// The other tabs of the main window and the dialogs it opens, in the unregistered (restricted) copy.
	public class TabsAndDialogsTests : IDisposable
	{
		// the reminder's files go to the tests' own folder, whichever class runs first
		static TabsAndDialogsTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ReminderTests).TypeHandle);

		public TabsAndDialogsTests()
		{
			File.Delete(Manager.Misc.File.Predefine);
			FolderSettings.UserPasswordHash = FolderSettings.UserPassword = FolderSettings.CurrentLanguage = "";
			Restart.Now();
			// the phone and city lists start again from their files, without the windows of earlier tests
			File.Delete(Phones.FileName);
			File.Delete(global::Reminder.TimeZoneList.FileName);
			foreach (Type type in new[] { typeof(Phones), typeof(global::Reminder.TimeZoneList) })
				type.GetField("manager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		}

		public void Dispose()
		{
			foreach (Form form in new ArrayList(Application.OpenForms)) form.Dispose();
		}

		static IList Rows(Reminder.MainForm window, string grid) => (IList)Get<DataGrid>(window, grid).DataSource;

		// The window as Program starts it, on the given tab.
		static Reminder.MainForm StartOn(string tab)
		{
			Reminder.MainForm window = ReminderTests.Start();
			Get<TabControl>(window, "hv").SelectedTab = Get<TabPage>(window, tab);
			return window;
		}

		[Fact]
		public void TheTaskListIsOneWindowListingTheRemindersAndNewStartsANewOne()
		{
			Reminder.MainForm window = Start();
			Type(window, "Call home", DateTime.Now.AddHours(1), false);
			Get<Button>(window, "gx").PerformClick();
			Get<Button>(window, "gz").PerformClick();
			Reminder.TaskListForm list = Reminder.TaskListForm.Instance();
			Assert.Same(list, Reminder.TaskListForm.Instance());
			Assert.Equal("Call home", list.List.Items[0].SubItems[2].Text);
			Get<TabControl>(window, "hv").SelectedIndex = 3;
			Call(list, "newClick", list, EventArgs.Empty);
			Assert.Same(Get<TabPage>(window, "gf"), Get<TabControl>(window, "hv").SelectedTab);
			Assert.Equal("", Get<RichTextBox>(window, "go").Text);
		}

		[Fact]
		public void HolidaysAreAddedEditedListedGivenASoundAndDeletedThroughTheHolidayDialog()
		{
			Reminder.MainForm window = Start();
			// the restricted copy turns the holiday menu and the double-click off; the handlers are the registered path
			Assert.False(Get<MenuItem>(window, "kr").Enabled || Get<MenuItem>(window, "ks").Enabled || Get<MenuItem>(window, "kt").Enabled);
			Answer<Reminder.HolidayForm>(d => { Get<TextBox>(d, "message").Text = "Founders day"; Get<DateTimePicker>(d, "date").Value = DateTime.Today.AddDays(40); d.okClick(null, null); });
			Call(window, "holidayAdd_Click", window, EventArgs.Empty);
			Call(window, "holidayClickAll", window, EventArgs.Empty);
			Assert.Equal("Founders day", ((DayTaskView)Rows(window, "hx")[0]).Message);
			Answer<Reminder.HolidayForm>(d => { Get<TextBox>(d, "message").Text = "Founders' day"; d.okClick(null, null); });
			Call(window, "holidayEdit_Click", window, EventArgs.Empty);
			Assert.Equal("Founders' day", ((DayTaskView)Rows(window, "hx")[0]).Message);
			Call(window, "holidayToday_Click", window, EventArgs.Empty);
			Assert.Null(((DayTaskView)Rows(window, "hx")[0]).Task);

			Get<RadioButton>(window, "hz").Checked = true;
			Assert.False(FolderSettings.IsHolidayEnable);
			Get<RadioButton>(window, "ia").Checked = true;
			Get<RadioButton>(window, "ic").Checked = true;
			Get<ComboBox>(window, "ig").SelectedIndex = 2;
			Restart.Now();
			Holiday holiday = (Holiday)Assert.Single(TaskManager.Manager.TaskList.HolidayTasks);
			Assert.Equal("Founders' day", holiday.Message);
			Assert.Equal(StandartSound.SoundType.Tango, ((StandartSound)holiday.Sound).Type);
			Assert.True(FolderSettings.IsHolidayEnable);

			window = Start();
			Call(window, "holidayClickAll", window, EventArgs.Empty);
			Call(window, "holidayDelete_Click", window, EventArgs.Empty);
			Assert.Empty(TaskManager.Manager.TaskList.HolidayTasks);
		}

		[Fact]
		public void MyDatesAreAddedAtMostTwoEditedShownInTheSecondaryWindowAndDeleted()
		{
			Reminder.MainForm window = StartOn("ip");
			DateTime day = DateTime.Today.AddDays(20);
			Answer<Reminder.MyDateForm>(d => { Get<TextBox>(d, "message").Text = "Anniversary"; Get<TextBox>(d, "notes").Text = "Flowers"; Get<DateTimePicker>(d, "date").Value = day; Get<NumericUpDown>(d, "notifyBefore").Value = 2; d.okClick(null, null); });
			Get<Button>(window, "iw").PerformClick();
			NotifyTaskView row = (NotifyTaskView)Rows(window, "ix")[0];
			Assert.Equal("Anniversary", row.Event);
			Assert.Equal("2", row.Notify);
			Reminder.SecondaryForm secondary = Reminder.SecondaryForm.Instance();
			Assert.Equal("Flowers", ((MyDateControl)Get<FlowLayoutPanel>(secondary, "cards").Controls[0]).Notes);

			Answer<Reminder.MyDateForm>(d => { Get<TextBox>(d, "message").Text = "Exam"; Get<DateTimePicker>(d, "date").Value = day; d.okClick(null, null); });
			Get<Button>(window, "iw").PerformClick();
			Assert.False(Get<Button>(window, "iw").Enabled || Get<MenuItem>(window, "kw").Enabled);
			Assert.Equal(2, Get<FlowLayoutPanel>(secondary, "cards").Controls.Count);

			Answer<Reminder.MyDateForm>(d => { Get<TextBox>(d, "notes").Text = "Red roses"; d.okClick(null, null); });
			Call(window, "editDate_Click", window, EventArgs.Empty);
			Restart.Now();
			MyDateTime kept = (MyDateTime)TaskManager.Manager.TaskList.MyDateTasks[0];
			Assert.Equal("Red roses", kept.Notes);
			Assert.Equal(day, kept.Date.Date);

			window = StartOn("ip");
			Call(window, "deleteDate_Click", window, EventArgs.Empty);
			Assert.True(Get<Button>(window, "iw").Enabled);
		}

		[Fact]
		public void AWorldTimeCityIsAddedChosenKeptAndShownWithTheChosenSkinAndTransparency()
		{
			Reminder.MainForm window = StartOn("kp");
			Answer<Reminder.ManageWorldTimes>(d => { Get<TextBox>(d, "name").Text = "Hometown"; Get<ComboBox>(d, "zone").SelectedIndex = 0; Call(d, "addClick", d, EventArgs.Empty); d.Close(); });
			Get<Button>(window, "kb").PerformClick();
			City home = (City)global::Reminder.TimeZoneList.Manager.Find("Hometown");
			Assert.Contains("Hometown", File.ReadAllText(global::Reminder.TimeZoneList.FileName));
			Get<ComboBox>(window, "jb").SelectedItem = home;
			Assert.Equal("Hometown", FolderSettings.GetTimeZoneName(1, ""));
			Call(window, "timer_Tick", window, EventArgs.Empty);
			Assert.True(Math.Abs((home.TimeZone.ToLocalTime(DateTime.UtcNow) - Get<Reminder.ClockFace>(window, "jd").Time).TotalSeconds) < 5);
			Answer<Reminder.ManageWorldTimes>(d => { Get<ListBox>(d, "cities").SelectedItem = home; Call(d, "removeClick", d, EventArgs.Empty); d.Close(); });
			Get<Button>(window, "kb").PerformClick();
			Assert.Null(global::Reminder.TimeZoneList.Manager.Find("Hometown"));

			// the skin chosen in the settings paints every clock
			Answer<Reminder.SettingsForm>(d => { Get<ComboBox>(d, "skin").SelectedIndex = 0; Get<CheckBox>(d, "autoRun").Checked = false; d.okClick(null, null); });
			Get<MenuItem>(window, "hf").PerformClick();
			Assert.Equal(Color.Black, Get<Reminder.ClockFace>(window, "ko").FaceColor);
			Clock.Productivity.dorvadex.language.manager.Manager.CurrentSkin = 2;

			// transparency is for the world-time tab only, and the restricted copy cannot turn it on
			Assert.False(Get<CheckBox>(window, "ms").Enabled);
			Get<CheckBox>(window, "ms").Checked = true;
			Get<TabControl>(window, "hv").SelectedTab = Get<TabPage>(window, "ip");
			Assert.Equal(1, window.Opacity);
			Get<TabControl>(window, "hv").SelectedTab = Get<TabPage>(window, "kp");
			Assert.Equal(0.5, window.Opacity);
			Get<CheckBox>(window, "ms").Checked = false;
		}

		[Fact]
		public void PhonesAreAddedAtMostTwoKeptShownAndDeleted()
		{
			Reminder.MainForm window = StartOn("jw");
			Answer<Reminder.PhoneDialog>(d => { Get<TextBox>(d, "name").Text = "Ada"; Get<TextBox>(d, "lastName").Text = "Lovelace"; Get<TextBox>(d, "officePhone").Text = "555-0101"; d.okClick(null, null); });
			Get<Button>(window, "ln").PerformClick();
			Assert.Equal("Lovelace", ((Contact)Rows(window, "lo")[0]).LastName);
			Assert.Equal("555-0101", Get<Label>(window, "lf").Text);
			Answer<Reminder.PhoneDialog>(d => { Get<TextBox>(d, "name").Text = "Bob"; d.okClick(null, null); });
			Get<Button>(window, "ln").PerformClick();
			Assert.False(Get<Button>(window, "ln").Enabled || Get<MenuItem>(window, "mc").Enabled);
			Assert.Equal(2, ((ContactList)XmlObjectIO.ReadObject(Phones.FileName, typeof(ContactList))).Contacts.Count);
			Get<MenuItem>(window, "me").PerformClick();
			Assert.True(Get<Button>(window, "ln").Enabled);
			Assert.Single(Phones.Manager.List);
		}

		[Fact]
		public void SettingsLanguagesTopMostAndAboutWorkFromTheMenus()
		{
			Reminder.MainForm window = Start();
			Answer<Reminder.SettingsForm>(d => { Get<Button>(d, "oddRow").BackColor = Color.Honeydew; Get<CheckBox>(d, "autoRun").Checked = false; d.okClick(null, null); });
			Get<MenuItem>(window, "hf").PerformClick();
			Assert.Equal(Color.Honeydew, Get<DataGrid>(window, "hx").TableStyles[0].BackColor);
			Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").GetValue("Alarm"));

			Get<MenuItem>(window, "hi").PerformClick();
			Assert.Equal("Feiertage", Get<TabPage>(window, "gg").Text);
			Assert.Equal("&Verwaltung", Get<MenuItem>(window, "hd").Text);
			Assert.True(Get<MenuItem>(window, "hi").Checked);
			Assert.Equal("Telefon Büro", Get<DataGridTextBoxColumn>(window, "lr").HeaderText);
			Assert.Equal("Feiertage", Get<TabPage>(Start(), "gg").Text);
			Get<MenuItem>(window, "hh").PerformClick();
			Assert.Equal("Holidays", Get<TabPage>(window, "gg").Text);
			Assert.Equal("", FolderSettings.CurrentLanguage);

			Get<MenuItem>(window, "mt").PerformClick();
			Assert.True(window.TopMost && FolderSettings.TopMostShow);
			Get<MenuItem>(window, "mt").PerformClick();
			Assert.False(window.TopMost);

			bool about = false;
			Answer<@as.AboutForm>(d => { about = true; d.Close(); });
			Get<MenuItem>(window, "ho").PerformClick();
			Assert.True(about);
		}

		[Fact]
		public void TheRegistrationReminderWaitsItsDelayAndTheRegistrationFormRefusesAMadeUpSerial()
		{
			string name = FolderSettings.SerialName, number = FolderSettings.SerialNumber;
			try
			{
				FolderSettings.RegistrationRemindAfter = TimeSpan.Zero;
				bool reminded = false;
				Answer<@as.@case>(d => { reminded = true; ((Button)d.AcceptButton).PerformClick(); });
				Reminder.MainForm window = Start();
				Assert.True(reminded);
				Assert.True(FolderSettings.FirstStartDate + FolderSettings.RegistrationRemindAfter > DateTime.Now.AddHours(23));

				Answer<@as.@class>(d => { Get<TextBox>(d, "name").Text = "Test User"; Get<TextBox>(d, "serial").Text = "ABCD-1234-EFGH"; AnswerMessageBox(box => box.Close()); d.registerClick(null, null); d.Close(); });
				Get<MenuItem>(window, "mi").PerformClick();
				Assert.Equal("ABCD-1234-EFGH", FolderSettings.SerialNumber);
				Assert.False(global::@bool.@bool.@as());
				Call(window, "tabChanged", window, EventArgs.Empty);
				Assert.False(Get<CheckBox>(window, "gn").Enabled);
			}
			finally
			{
				FolderSettings.SerialName = name;
				FolderSettings.SerialNumber = number;
				FolderSettings.RegistrationRemindAfter = TimeSpan.FromDays(200000);
			}
		}
	}
}
