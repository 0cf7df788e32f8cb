using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Manager;
using Manager.Abstract;
using Manager.Abstract.Task;
using Manager.Abstract.Task.Date;
using Manager.Client;
using Clock.Productivity.General;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reminder.Tests
{
	// Resets the task manager, so the next use loads the task file again as a new start does.
	class Restart : TaskManager
	{
		public static void Now() { manager = null; }
	}

	public partial class ReminderTests : IDisposable
	{
		static ReminderTests()
		{
			// The reminder's files go to a folder of the tests' own; the start-up nag waits for years.
			Program.SettingsPath = Path.Combine(Path.GetTempPath(), "reminder-tests-" + Guid.NewGuid().ToString("N"), "settings.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(Program.SettingsPath));
			FolderSettings.RegistrationRemindAfter = TimeSpan.FromDays(200000);
		}

		public ReminderTests()
		{
			File.Delete(Manager.Misc.File.Predefine);
			FolderSettings.UserPasswordHash = "";
			Restart.Now();
		}

		public void Dispose()
		{
			foreach (Form form in new System.Collections.ArrayList(Application.OpenForms)) form.Dispose();
		}

		internal static T Get<T>(object o, string name) =>
			(T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

		internal static void Call(object o, string name, params object[] args) =>
			o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
				Array.ConvertAll(args, a => a is EventArgs ? typeof(EventArgs) : a.GetType()), null).Invoke(o, args);

		// Program's start: the window shown, its password gate and loaders run, then its one-shot start timer.
		internal static Reminder.MainForm Start()
		{
			Reminder.MainForm window = new Reminder.MainForm();
			window.Show();
			for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end && !window.IsDisposed && !(window.Visible && !Get<Timer>(window, "loadTimer").Enabled); )
				Application.DoEvents();
			return window;
		}

		// Answers the next modal dialog of type T by a call on it, from a timer of its modal loop.
		internal static void Answer<T>(Action<T> answer) where T : Form => Answer(form => form is T, form => answer((T)form));

		// Answers the next message box (Mono's own form) the same way.
		internal static void AnswerMessageBox(Action<Form> answer) => Answer(form => form.GetType().Name == "MessageBoxForm", answer);

		// Answers the next open form that matches, from a timer of its modal loop. When none comes
		// within 30 s, the modal dialogs in its way are closed, so the test fails instead of waiting for ever.
		static void Answer(Predicate<Form> match, Action<Form> answer)
		{
			Timer timer = new Timer { Interval = 50 };
			DateTime giveUp = DateTime.Now.AddSeconds(30);
			timer.Tick += delegate {
				foreach (Form form in Application.OpenForms)
					if (match(form)) { timer.Dispose(); answer(form); return; }
				if (DateTime.Now < giveUp) return;
				timer.Dispose();
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					if (form.Modal) form.Close();
			};
			timer.Start();
		}

		internal static void Type(Reminder.MainForm window, string message, DateTime when, bool everyDay)
		{
			Get<RichTextBox>(window, "messageText").Text = message;
			Get<DateTimePicker>(window, "datePicker").Value = when;
			Get<DateTimePicker>(window, "timePicker").Value = when;
			Get<CheckBox>(window, "allDaysBox").Checked = everyDay;
		}

		[Fact]
		public void StartBuildsTheWindowLoadsTheListsAndStartsTimersAndTray()
		{
			TaskManager.Manager.TaskList.Add(new Holiday("New year", new DateSet(new DateTime(2030, DateTime.Now.Month, 1)), new Manager.Misc.Simple()));
			Restart.Now();
			Reminder.MainForm window = Start();
			Assert.Equal(6, Get<TabControl>(window, "tabControl").TabCount);
			Assert.Same(Get<TabPage>(window, "holidaysTab"), Get<DataGrid>(window, "holidaysGrid").Parent.Parent);
			Assert.Equal("New year", ((DayTaskView)((System.Collections.IList)Get<DataGrid>(window, "holidaysGrid").DataSource)[0]).Message);
			Assert.True(Get<Timer>(window, "clockTimer").Enabled);
			Assert.True(Get<NotifyIcon>(window, "notifyIcon").Visible);
			Assert.True(window.Visible);
		}

		[Fact]
		public void AddEditAndDeleteRemindersAreSavedAndThereAfterARestart()
		{
			Reminder.MainForm window = Start();
			DateTime later = DateTime.Now.AddHours(2);
			Type(window, "Dentist", later, false);
			Get<Button>(window, "addButton").PerformClick();
			Type(window, "Plants", later.AddMinutes(5), true);
			Get<Button>(window, "addButton").PerformClick();
			Assert.Equal("", Get<RichTextBox>(window, "messageText").Text);

			// edit the first from the reminder list, delete the second
			Reminder.TaskListForm list = Reminder.TaskListForm.Instance();
			Get<Button>(window, "remindersButton").PerformClick();
			list.List.Items[0].Selected = true;
			Call(list, "editClick", list, EventArgs.Empty);
			Assert.Equal("Dentist", Get<RichTextBox>(window, "messageText").Text);
			Get<RichTextBox>(window, "messageText").Text = "Dentist at four";
			Get<Button>(window, "addButton").PerformClick();
			list.List.Items[1].Selected = true;
			Call(list, "deleteClick", list, EventArgs.Empty);
			Get<Button>(window, "closeButton").PerformClick();

			Restart.Now();
			Assert.Single(TaskManager.Manager.TaskList.ReminderTasks);
			Base task = (Base)TaskManager.Manager.TaskList.ReminderTasks[0];
			Assert.Equal("Dentist at four", task.Message);
			Assert.Equal(TaskState.Active, task.State);
			Assert.IsType<DateSet>(task.Date);
		}

		[Fact]
		public void TrayHidesOnMinimiseAndTheIconRestoresOpensANewReminderAndExits()
		{
			Reminder.MainForm window = Start();
			Message minimise = Message.Create(window.Handle, 0x0112, new IntPtr(0xF020), IntPtr.Zero);
			window.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] {minimise});
			Assert.False(window.Visible);
			Call(window, "doubleClickIcon", window, EventArgs.Empty);
			Assert.True(window.Visible);
			Assert.Equal(FormWindowState.Normal, window.WindowState);
			Get<TabControl>(window, "tabControl").SelectedIndex = 2;
			Get<RichTextBox>(window, "messageText").Text = "Pay the bill";
			Get<DateTimePicker>(window, "timePicker").Value = DateTime.Now.AddHours(1);
			Call(window, "notifyIcon_Click", window, EventArgs.Empty);
			Assert.Same(Get<TabPage>(window, "reminderTab"), Get<TabControl>(window, "tabControl").SelectedTab);
			Assert.Equal("", Get<RichTextBox>(window, "messageText").Text);
			Assert.Single(TaskManager.Manager.TaskList.ReminderTasks);

			// a right click shows the tray menu alone (closed here as a click beside it would); from the next one, Exit ends window and icon
			string shown = "";
			foreach (string name in new[] { "trayMenu", "holidayGridMenu", "myDateGridMenu", "phoneGridMenu" })
				Get<ContextMenu>(window, name).Popup += delegate {
					shown += name + ";";
					window.BeginInvoke((MethodInvoker)delegate {
						object tracker = typeof(Menu).GetProperty("Tracker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<ContextMenu>(window, name), null);
						tracker.GetType().GetMethod("Deactivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, null);
						if (shown == "trayMenu;trayMenu;") Get<MenuItem>(window, "exitMenuTray").PerformClick();
					});
				};
			MethodInfo mouseDown = window.GetType().GetMethod("mouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
			mouseDown.Invoke(window, new object[] {window, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)});
			Application.DoEvents();
			Assert.Equal("trayMenu;", shown);
			mouseDown.Invoke(window, new object[] {window, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)});
			Application.DoEvents();
			Assert.True(window.IsDisposed);
			Assert.Null(Get<NotifyIcon>(window, "notifyIcon").Icon);
		}

		[Fact]
		public void ASetPasswordIsAskedAtTheStartAndAWrongOneIsRefused()
		{
			Reminder.SettingsForm settings = new Reminder.SettingsForm(Get<TabControl>(new Reminder.MainForm(), "tabControl").TabPages);
			foreach (Control c in settings.Controls) if (c is TextBox) c.Text = "s3cret";
			settings.okClick(null, null);
			Assert.Equal("s3cret", FolderSettings.UserPassword);

			Answer<@as.PasswordDialog>(dialog => { dialog.Controls["password"].Text = "s3cret"; ((Button)dialog.Controls["ok"]).PerformClick(); });
			Assert.True(Get<NotifyIcon>(Start(), "notifyIcon").Visible);

			// a wrong password is refused (the window then ends the program)
			Answer<@as.PasswordDialog>(dialog => { dialog.Controls["password"].Text = "wrong"; ((Button)dialog.Controls["ok"]).PerformClick(); });
			Assert.NotEqual(DialogResult.OK, new @as.PasswordDialog().ShowDialog());
		}

		[Fact]
		public void AnUnregisteredCopyIsRestrictedAndAMadeUpSerialIsRefused()
		{
			string name = FolderSettings.SerialName, number = FolderSettings.SerialNumber;
			try
			{
				FolderSettings.SerialName = "Test User";
				FolderSettings.SerialNumber = "1234-5678-9ABC";
				Assert.False(global::@bool.@bool.@as());
				Assert.True(global::@bool.@bool.aaw());
			}
			finally
			{
				FolderSettings.SerialName = name;
				FolderSettings.SerialNumber = number;
			}
			Reminder.MainForm window = Start();
			Assert.False(Get<CheckBox>(window, "mondayBox").Enabled);
			Assert.False(Get<Button>(window, "jy").Enabled && Get<MenuItem>(window, "holidayAddMenu").Enabled);
			Assert.True(Get<Button>(window, "addDateButton").Enabled);
			TaskManager.Manager.TaskList.Add(new MyDateTime("a", ""));
			TaskManager.Manager.TaskList.Add(new MyDateTime("b", ""));
			Assert.False(Get<Button>(window, "addDateButton").Enabled);

			// a reminder two days ahead is refused with the trial-limit dialog, and stays in the form
			Answer<@as.@catch>(dialog => dialog.Close());
			Type(window, "Later", DateTime.Now.AddDays(2), false);
			Get<Button>(window, "addButton").PerformClick();
			Assert.Empty(TaskManager.Manager.TaskList.ReminderTasks);
			Assert.Equal("Later", Get<RichTextBox>(window, "messageText").Text);
		}

		[Fact]
		public void EveryTaskDateAndSoundTypeIsSavedAndLoaded()
		{
			DateTime at = new DateTime(2031, 5, 6, 7, 8, 0);
			DateSet notify = new DateSet(at) { NotifyBefore = 3 };
			TaskManager.Manager.TaskList.Add(new Manager.Abstract.Task.Date.DaysOfWeek("once", new DateSet(at), new StandartSound(StandartSound.SoundType.Tango)));
			TaskManager.Manager.TaskList.Add(new Manager.Abstract.Task.Date.DaysOfWeek("weekly", new Weekly(at, Manager.Abstract.DaysOfWeek.Monday | Manager.Abstract.DaysOfWeek.Friday), new SelectSound("/x/ring.wav")));
			TaskManager.Manager.TaskList.Add(new Manager.Abstract.Task.Date.DaysOfWeek("daily", new Daily(at), new Manager.Misc.Simple()));
			TaskManager.Manager.TaskList.Add(new Manager.Abstract.Task.Date.DaysOfWeek("monthly", new Monthly(at), new Manager.Misc.Simple()));
			TaskManager.Manager.TaskList.Add(new Manager.Abstract.Task.Date.DaysOfWeek("random", new Manager.Abstract.Task.Date.Random(at), new Manager.Misc.Simple()));
			TaskManager.Manager.TaskList.Add(new Holiday("holiday", new DateSet(at), new Manager.Misc.Simple()));
			TaskManager.Manager.TaskList.Add(new MyDateTime("birthday", "cake", notify));
			Restart.Now();
			System.Collections.IList tasks = TaskManager.Manager.TaskList.Tasks;
			Assert.Equal(7, tasks.Count);
			Assert.Equal(StandartSound.SoundType.Tango, ((StandartSound)((Base)tasks[0]).Sound).Type);
			Weekly weekly = Assert.IsType<Weekly>(((Base)tasks[1]).Date);
			Assert.Equal(Manager.Abstract.DaysOfWeek.Monday | Manager.Abstract.DaysOfWeek.Friday, weekly.DaysOfWeek);
			Assert.Equal("/x/ring.wav", ((SelectSound)((Base)tasks[1]).Sound).FileName);
			Assert.IsType<Daily>(((Base)tasks[2]).Date);
			Assert.IsType<Monthly>(((Base)tasks[3]).Date);
			Assert.IsType<Manager.Abstract.Task.Date.Random>(((Base)tasks[4]).Date);
			Assert.IsType<Holiday>(tasks[5]);
			MyDateTime myDate = Assert.IsType<MyDateTime>(tasks[6]);
			Assert.Equal("cake", myDate.Notes);
			Assert.Equal(3, ((DateSet)myDate.Date).NotifyBefore);
			Assert.Equal(at, myDate.Date.Date);
		}

		[Fact]
		public void ARepeatingReminderMovesToItsNextDayWhenClosedAndAOneOffCloses()
		{
			DateTime monday = DateTime.Today.AddDays(-7 - (int)DateTime.Today.DayOfWeek + 1).AddHours(9);
			Weekly weekly = new Weekly(monday, Manager.Abstract.DaysOfWeek.Wednesday);
			Assert.False(weekly.IsTime(monday.AddDays(1)));
			Assert.True(weekly.IsTime(monday.AddDays(2)));
			Base repeating = new Manager.Abstract.Task.Date.DaysOfWeek("r", weekly, new Manager.Misc.Simple());
			repeating.State = TaskState.Close;
			Assert.Equal(TaskState.Active, repeating.State);
			Assert.Equal(DayOfWeek.Wednesday, weekly.Date.DayOfWeek);
			Assert.True(weekly.Date > DateTime.Now && weekly.Date <= DateTime.Now.AddDays(7));
			Base once = new Manager.Abstract.Task.Date.DaysOfWeek("o", new DateSet(monday), new Manager.Misc.Simple());
			once.State = TaskState.Close;
			Assert.Equal(TaskState.Delete, once.State);
		}
	}
}
