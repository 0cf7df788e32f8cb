using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Manager;
using Manager.Abstract.Task;
using Manager.Abstract.Task.Date;
using Clock.Productivity.General;
using Ixnotec.AlarmAssembly;
using Xunit;

namespace Reminder.Tests
{
	// The alert windows that the main window's timer opens through TaskManager.Tick, and their sounds.
	public partial class ReminderTests
	{
		// What the sounds told the winmm stand-in (its log, set for this test process).
		static string Told() => File.Exists(SoundLog) ? File.ReadAllText(SoundLog) : "";
		static readonly string SoundLog = Path.Combine(Path.GetTempPath(), "reminder-tests-winmm-" + Guid.NewGuid().ToString("N") + ".log");

		static T Alert<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms) if (form is T && !form.IsDisposed) return (T)form;
			return null;
		}

		static Base Due(string message, StandartSound.SoundType sound) =>
			new Manager.Abstract.Task.Date.DaysOfWeek(message, new DateSet(DateTime.Now.AddMinutes(-1)), new StandartSound(sound));

		static Reminder.MainForm Ticked(params Base[] tasks)
		{
			// the standard sounds are the program's own, beside Reminder.exe (not beside the test host)
			for (int i = 0; i < StandartSound.Files.Length; i++)
				StandartSound.Files[i] = Path.Combine(Path.GetDirectoryName(typeof(TaskManager).Assembly.Location), "Sound", Path.GetFileName(StandartSound.Files[i]));
			Environment.SetEnvironmentVariable("WINMM_STUB_LOG", SoundLog);
			File.Delete(SoundLog);
			Reminder.MainForm window = Start();
			foreach (Base task in tasks) TaskManager.Manager.TaskList.Add(task);
			TaskManager.Manager.Tick(window, DateTime.Now);
			return window;
		}

		[Fact]
		public void ADueReminderSoundsAndShowsItsMessageAndDateAndCloseClosesIt()
		{
			Base task = Due("Call the dentist", StandartSound.SoundType.Ring);
			Ticked(task);
			ShowManyMessagesForm alert = Alert<ShowManyMessagesForm>();
			Assert.Equal("Call the dentist", Get<TextBox>(alert, "TaskMessage").Text);
			Assert.Equal(task.Date.Date, Get<DateTimePicker>(alert, "TaskDate").Value);
			Assert.Equal(TaskState.Show, task.State);
			Assert.Matches("open \"[^\"]*/Sound/ring.wav\" .* alias (\\w+) -> 0\n.* play \\1", Told());
			Get<Button>(alert, "buttonCloseForm").PerformClick();
			Assert.True(alert.IsDisposed);
			Assert.Matches("stop \\w+ -> 0", Told());
			// closed, the one-off reminder is gone, also from the task file a new start reads
			Restart.Now();
			Assert.Empty(TaskManager.Manager.TaskList.ReminderTasks);
		}

		[Fact]
		public void PutOffMarksTheReminderPutOffAndOpensItForEditing()
		{
			Base task = Due("Water the plants", StandartSound.SoundType.Beep);
			Reminder.MainForm window = Ticked(task);
			ShowManyMessagesForm alert = Alert<ShowManyMessagesForm>();
			Get<Button>(alert, "buttonPutOff").PerformClick();
			Assert.Equal(TaskState.Putoff, task.State);
			Assert.Contains("stop", Told());
			Assert.Equal("Water the plants", Get<RichTextBox>(window, "messageText").Text);
			Assert.True(alert.IsDisposed);
			// saved from the editor, it is active again
			Get<Button>(window, "addButton").PerformClick();
			Assert.Equal(TaskState.Active, task.State);
		}

		[Fact]
		public void TwoDueRemindersShowOneAfterTheOtherAndNewTaskOpensANewReminder()
		{
			Base first = Due("Take the cake out", StandartSound.SoundType.Tango), second = Due("Phone Anna", StandartSound.SoundType.Ring);
			Reminder.MainForm window = Ticked(first, second);
			ShowManyMessagesForm alert = Alert<ShowManyMessagesForm>();
			Assert.Equal("Take the cake out", Get<TextBox>(alert, "TaskMessage").Text);
			Get<Button>(alert, "buttonNextTask").PerformClick();
			Assert.Equal(TaskState.Delete, first.State);
			Assert.Equal("Phone Anna", Get<TextBox>(alert, "TaskMessage").Text);
			Assert.False(Get<Button>(alert, "buttonNextTask").Enabled);

			Get<TabControl>(window, "tabControl").SelectedIndex = 2;
			Get<Button>(alert, "buttonNewTask").PerformClick();
			Assert.Same(Get<TabPage>(window, "reminderTab"), Get<TabControl>(window, "tabControl").SelectedTab);
			Assert.Equal(TaskState.Show, second.State);
			alert.Close();
			Assert.Equal(TaskState.Delete, second.State);
		}

		[Fact]
		public void DueHolidaysSoundShowTheirWindowsAndTheirButtonsGoToTheTabs()
		{
			Holiday founders = new Holiday("Founders' Day", new DateSet(DateTime.Today), new StandartSound(StandartSound.SoundType.Beep));
			Holiday harvest = new Holiday("Harvest", new DateSet(DateTime.Today), new StandartSound(StandartSound.SoundType.Beep));
			Reminder.MainForm window = Ticked(founders, harvest);
			Reminder.ShowHolidayForm alert = Alert<Reminder.ShowHolidayForm>();
			Assert.Equal("Founders' Day", Get<Label>(alert, "holidayLabel").Text);
			Assert.Equal(DateTime.Today.ToString("MMMM dd, yyyy"), Get<GroupBox>(alert, "dateGroup").Text);
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Told(), "beeper.wav").Count);

			Get<TabControl>(window, "tabControl").SelectedIndex = 2;
			Get<Button>(alert, "holidayButton").PerformClick();
			Assert.Same(Get<TabPage>(window, "holidaysTab"), Get<TabControl>(window, "tabControl").SelectedTab);
			Assert.True(alert.IsDisposed);
			// closed, the holiday waits for the same day next year
			Assert.Equal(TaskState.Active, founders.State);
			Assert.Equal(DateTime.Today.AddYears(1), founders.Date.Date);

			Get<Button>(Alert<Reminder.ShowHolidayForm>(), "reminderButton").PerformClick();
			Assert.Same(Get<TabPage>(window, "reminderTab"), Get<TabControl>(window, "tabControl").SelectedTab);
			Assert.Null(Alert<Reminder.ShowHolidayForm>());
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Told(), "stop").Count);
		}

		static MyDateTime Birthday() =>
			new MyDateTime("Anna's birthday", "Buy flowers", new DateSet(DateTime.Today.AddDays(1)) { NotifyBefore = 1 }, new StandartSound(StandartSound.SoundType.Tango));

		[Fact]
		public void AMyDateShowsItsDateMessageAndNotesTheDayBeforeAndOkClosesIt()
		{
			MyDateTime birthday = Birthday();
			Ticked(birthday);
			Alarm.ShowMyDateForm alert = Alert<Alarm.ShowMyDateForm>();
			Assert.Equal(DateTime.Today.AddDays(1).ToString("MMMM dd"), Get<Label>(alert, "taskDate").Text);
			Assert.Equal("Anna's birthday", Get<Label>(alert, "eventLabel").Text);
			Assert.Equal("Buy flowers", Get<Label>(alert, "notifyLabel").Text);
			Assert.Contains("tango.wav", Told());
			Get<Button>(alert, "okButton").PerformClick();
			Assert.True(alert.IsDisposed);
			Assert.Equal(TaskState.Passive, birthday.State);
			Assert.Contains("stop", Told());
		}

		[Fact]
		public void NotifyTomorrowShowsTheMyDateAgainOnlyADayLater()
		{
			MyDateTime birthday = Birthday();
			Reminder.MainForm window = Ticked(birthday);
			Get<Button>(Alert<Alarm.ShowMyDateForm>(), "notifyTomorrowButton").PerformClick();
			Assert.Equal(0, ((DateSet)birthday.Date).NotifyBefore);
			Assert.Equal(TaskState.Active, birthday.State);
			Assert.Null(Alert<Alarm.ShowMyDateForm>());
			TaskManager.Manager.Tick(window, DateTime.Now);
			Assert.Null(Alert<Alarm.ShowMyDateForm>());
			TaskManager.Manager.Tick(window, DateTime.Today.AddDays(1));
			Assert.False(Get<Button>(Alert<Alarm.ShowMyDateForm>(), "notifyTomorrowButton").Enabled);
		}

		[Fact]
		public void F1InEachAlertWindowShowsItsHelpTopic()
		{
			Ticked(Due("Call", StandartSound.SoundType.Ring), new Holiday("Harvest", new DateSet(DateTime.Today), new Manager.Misc.Simple()), Birthday());
			string shown = "";
			foreach (Form alert in new Form[] { Alert<ShowManyMessagesForm>(), Alert<Reminder.ShowHolidayForm>(), Alert<Alarm.ShowMyDateForm>() })
			{
				AnswerMessageBox(box => { shown += box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box) + ";"; box.Close(); });
				// F1 goes to the control that has the focus
				typeof(Control).GetMethod("OnHelpRequested", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(alert.Controls[0], new object[] { new HelpEventArgs(default) });
			}
			Assert.Equal("Help: reminderall    general info;Help: Holidays;Help: My dates;", shown);
		}
	}
}
