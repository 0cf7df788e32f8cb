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
			Get<TabControl>(window, "tabControl").SelectedTab = Get<TabPage>(window, tab);
			return window;
		}

		[Fact]
		public void TheTaskListIsOneWindowListingTheRemindersAndNewStartsANewOne()
		{
			Reminder.MainForm window = Start();
			Type(window, "Call home", DateTime.Now.AddHours(1), false);
			Get<Button>(window, "addButton").PerformClick();
			Get<Button>(window, "remindersButton").PerformClick();
			Reminder.TaskListForm list = Reminder.TaskListForm.Instance();
			Assert.Same(list, Reminder.TaskListForm.Instance());
			Assert.Equal("Call home", list.List.Items[0].SubItems[2].Text);
			Get<TabControl>(window, "tabControl").SelectedIndex = 3;
			Call(list, "newClick", list, EventArgs.Empty);
			Assert.Same(Get<TabPage>(window, "reminderTab"), Get<TabControl>(window, "tabControl").SelectedTab);
			Assert.Equal("", Get<RichTextBox>(window, "messageText").Text);
		}

		[Fact]
		public void HolidaysAreAddedEditedListedGivenASoundAndDeletedThroughTheHolidayDialog()
		{
			Reminder.MainForm window = Start();
			// the restricted copy turns the holiday menu and the double-click off; the handlers are the registered path
			Assert.False(Get<MenuItem>(window, "holidayAddMenu").Enabled || Get<MenuItem>(window, "holidayEditMenu").Enabled || Get<MenuItem>(window, "holidayDeleteMenu").Enabled);
			Answer<Reminder.HolidayForm>(d => { Get<TextBox>(d, "message").Text = "Founders day"; Get<DateTimePicker>(d, "date").Value = DateTime.Today.AddDays(40); d.okClick(null, null); });
			Call(window, "holidayAdd_Click", window, EventArgs.Empty);
			Call(window, "holidayClickAll", window, EventArgs.Empty);
			Assert.Equal("Founders day", ((DayTaskView)Rows(window, "holidaysGrid")[0]).Message);
			Answer<Reminder.HolidayForm>(d => { Get<TextBox>(d, "message").Text = "Founders' day"; d.okClick(null, null); });
			Call(window, "holidayEdit_Click", window, EventArgs.Empty);
			Assert.Equal("Founders' day", ((DayTaskView)Rows(window, "holidaysGrid")[0]).Message);
			Call(window, "holidayToday_Click", window, EventArgs.Empty);
			Assert.Null(((DayTaskView)Rows(window, "holidaysGrid")[0]).Task);

			Get<RadioButton>(window, "holidayAlertOff").Checked = true;
			Assert.False(FolderSettings.IsHolidayEnable);
			Get<RadioButton>(window, "holidayAlertOn").Checked = true;
			Get<RadioButton>(window, "holidayStandardRadio").Checked = true;
			Get<ComboBox>(window, "holidaySoundBox").SelectedIndex = 2;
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
			Reminder.MainForm window = StartOn("myDatesTab");
			DateTime day = DateTime.Today.AddDays(20);
			Answer<Reminder.MyDateForm>(d => { Get<TextBox>(d, "message").Text = "Anniversary"; Get<TextBox>(d, "notes").Text = "Flowers"; Get<DateTimePicker>(d, "date").Value = day; Get<NumericUpDown>(d, "notifyBefore").Value = 2; d.okClick(null, null); });
			Get<Button>(window, "addDateButton").PerformClick();
			NotifyTaskView row = (NotifyTaskView)Rows(window, "myDatesGrid")[0];
			Assert.Equal("Anniversary", row.Event);
			Assert.Equal("2", row.Notify);
			Reminder.SecondaryForm secondary = Reminder.SecondaryForm.Instance();
			Assert.Equal("Flowers", ((MyDateControl)Get<FlowLayoutPanel>(secondary, "cards").Controls[0]).Notes);

			Answer<Reminder.MyDateForm>(d => { Get<TextBox>(d, "message").Text = "Exam"; Get<DateTimePicker>(d, "date").Value = day; d.okClick(null, null); });
			Get<Button>(window, "addDateButton").PerformClick();
			Assert.False(Get<Button>(window, "addDateButton").Enabled || Get<MenuItem>(window, "myDateAddMenu").Enabled);
			Assert.Equal(2, Get<FlowLayoutPanel>(secondary, "cards").Controls.Count);

			Answer<Reminder.MyDateForm>(d => { Get<TextBox>(d, "notes").Text = "Red roses"; d.okClick(null, null); });
			Call(window, "editDate_Click", window, EventArgs.Empty);
			Restart.Now();
			MyDateTime kept = (MyDateTime)TaskManager.Manager.TaskList.MyDateTasks[0];
			Assert.Equal("Red roses", kept.Notes);
			Assert.Equal(day, kept.Date.Date);

			window = StartOn("myDatesTab");
			Call(window, "deleteDate_Click", window, EventArgs.Empty);
			Assert.True(Get<Button>(window, "addDateButton").Enabled);
		}

		[Fact]
		public void AWorldTimeCityIsAddedChosenKeptAndShownWithTheChosenSkinAndTransparency()
		{
			Reminder.MainForm window = StartOn("worldTimeTab");
			Answer<Reminder.ManageWorldTimes>(d => { Get<TextBox>(d, "name").Text = "Hometown"; Get<ComboBox>(d, "zone").SelectedIndex = 0; Call(d, "addClick", d, EventArgs.Empty); d.Close(); });
			Get<Button>(window, "citiesButton").PerformClick();
			City home = (City)global::Reminder.TimeZoneList.Manager.Find("Hometown");
			Assert.Contains("Hometown", File.ReadAllText(global::Reminder.TimeZoneList.FileName));
			Get<ComboBox>(window, "city1Box").SelectedItem = home;
			Assert.Equal("Hometown", FolderSettings.GetTimeZoneName(1, ""));
			Call(window, "timer_Tick", window, EventArgs.Empty);
			Assert.True(Math.Abs((home.TimeZone.ToLocalTime(DateTime.UtcNow) - Get<Reminder.ClockFace>(window, "city1Clock").Time).TotalSeconds) < 5);
			Answer<Reminder.ManageWorldTimes>(d => { Get<ListBox>(d, "cities").SelectedItem = home; Call(d, "removeClick", d, EventArgs.Empty); d.Close(); });
			Get<Button>(window, "citiesButton").PerformClick();
			Assert.Null(global::Reminder.TimeZoneList.Manager.Find("Hometown"));

			// the skin chosen in the settings paints every clock
			Answer<Reminder.SettingsForm>(d => { Get<ComboBox>(d, "skin").SelectedIndex = 0; Get<CheckBox>(d, "autoRun").Checked = false; d.okClick(null, null); });
			Get<MenuItem>(window, "settingMenu").PerformClick();
			Assert.Equal(Color.Black, Get<Reminder.ClockFace>(window, "city4Clock").FaceColor);
			Clock.Productivity.dorvadex.language.manager.Manager.CurrentSkin = 2;

			// transparency is for the world-time tab only, and the restricted copy cannot turn it on
			Assert.False(Get<CheckBox>(window, "transparentBox").Enabled);
			Get<CheckBox>(window, "transparentBox").Checked = true;
			Get<TabControl>(window, "tabControl").SelectedTab = Get<TabPage>(window, "myDatesTab");
			Assert.Equal(1, window.Opacity);
			Get<TabControl>(window, "tabControl").SelectedTab = Get<TabPage>(window, "worldTimeTab");
			Assert.Equal(0.5, window.Opacity);
			Get<CheckBox>(window, "transparentBox").Checked = false;
		}

		[Fact]
		public void PhonesAreAddedAtMostTwoKeptShownAndDeleted()
		{
			Reminder.MainForm window = StartOn("phonesTab");
			Answer<Reminder.PhoneDialog>(d => { Get<TextBox>(d, "name").Text = "Ada"; Get<TextBox>(d, "lastName").Text = "Lovelace"; Get<TextBox>(d, "officePhone").Text = "555-0101"; d.okClick(null, null); });
			Get<Button>(window, "addPhoneButton").PerformClick();
			Assert.Equal("Lovelace", ((Contact)Rows(window, "phonesGrid")[0]).LastName);
			Assert.Equal("555-0101", Get<Label>(window, "phoneOfficePhoneValue").Text);
			Answer<Reminder.PhoneDialog>(d => { Get<TextBox>(d, "name").Text = "Bob"; d.okClick(null, null); });
			Get<Button>(window, "addPhoneButton").PerformClick();
			Assert.False(Get<Button>(window, "addPhoneButton").Enabled || Get<MenuItem>(window, "phoneAddMenu").Enabled);
			Assert.Equal(2, ((ContactList)XmlObjectIO.ReadObject(Phones.FileName, typeof(ContactList))).Contacts.Count);
			Get<MenuItem>(window, "phoneDeleteMenu").PerformClick();
			Assert.True(Get<Button>(window, "addPhoneButton").Enabled);
			Assert.Single(Phones.Manager.List);
		}

		[Fact]
		public void SettingsLanguagesTopMostAndAboutWorkFromTheMenus()
		{
			Reminder.MainForm window = Start();
			Answer<Reminder.SettingsForm>(d => { Get<Button>(d, "oddRow").BackColor = Color.Honeydew; Get<CheckBox>(d, "autoRun").Checked = false; d.okClick(null, null); });
			Get<MenuItem>(window, "settingMenu").PerformClick();
			Assert.Equal(Color.Honeydew, Get<DataGrid>(window, "holidaysGrid").TableStyles[0].BackColor);
			Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").GetValue("Alarm"));

			Get<MenuItem>(window, "germanMenu").PerformClick();
			Assert.Equal("Feiertage", Get<TabPage>(window, "holidaysTab").Text);
			Assert.Equal("&Verwaltung", Get<MenuItem>(window, "managerMenu").Text);
			Assert.True(Get<MenuItem>(window, "germanMenu").Checked);
			Assert.Equal("Telefon Büro", Get<DataGridTextBoxColumn>(window, "phoneOfficePhoneColumn").HeaderText);
			Assert.Equal("Feiertage", Get<TabPage>(Start(), "holidaysTab").Text);
			Get<MenuItem>(window, "englishMenu").PerformClick();
			Assert.Equal("Holidays", Get<TabPage>(window, "holidaysTab").Text);
			Assert.Equal("", FolderSettings.CurrentLanguage);

			Get<MenuItem>(window, "stayOnTopMenu").PerformClick();
			Assert.True(window.TopMost && FolderSettings.TopMostShow);
			Get<MenuItem>(window, "stayOnTopMenu").PerformClick();
			Assert.False(window.TopMost);

			bool about = false;
			Answer<@as.AboutForm>(d => { about = true; d.Close(); });
			Get<MenuItem>(window, "aboutMenu").PerformClick();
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
				Get<MenuItem>(window, "registrationMenu").PerformClick();
				Assert.Equal("ABCD-1234-EFGH", FolderSettings.SerialNumber);
				Assert.False(global::@bool.@bool.@as());
				Call(window, "tabChanged", window, EventArgs.Empty);
				Assert.False(Get<CheckBox>(window, "mondayBox").Enabled);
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
