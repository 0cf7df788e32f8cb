namespace Reminder {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Properties  = global::Manager.Client.FolderSettings;
	using TaskManager = global::Manager.TaskManager;
	using Task        = global::Manager.Abstract.Task.Base;
	using TaskState   = global::Manager.Abstract.Task.TaskState;
	using DateSet     = global::Manager.Abstract.Task.Date.DateSet;
	using Weekly      = global::Manager.Abstract.Task.Date.Weekly;
	using Holiday     = global::Manager.Abstract.Task.Date.Holiday;
	using MyDate      = global::Manager.Abstract.Task.MyDateTime;
	using Win32       = WindowHelper;
	using TimeManager = global::Clock.Productivity.dorvadex.language.manager;
	using Cities      = TimeZoneList;
	using City        = global::Manager.Abstract.TimeZone.CitiTimeZone;
	using Phones      = PhoneList;
	using Contact     = global::Alarm.SourceCode.Contact;

	/// <summary> The reminders in a list: New, Edit (in the main window) and Delete. One list
	/// window serves every call of Instance(). </summary>
	public class TaskListForm : Form {
		private static TaskListForm list;
		private ListView view = new ListView();

		public event Win32.Handler EditTaskEvent;
		public event Win32.Handler NewTaskEvent;

		protected TaskListForm() {
			Text = "Reminders";
			ClientSize = new Size(460, 260);
			StartPosition = FormStartPosition.CenterScreen;
			view.View = View.Details;
			view.FullRowSelect = true;
			view.MultiSelect = false;
			view.HideSelection = false;
			view.SetBounds(8, 8, 444, 208);
			view.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			view.Columns.Add("Date", 120);
			view.Columns.Add("Repeat", 90);
			view.Columns.Add("Message", 220);
			view.DoubleClick += new EventHandler(editClick);
			Controls.Add(view);
			AddButton("New", 8, new EventHandler(newClick));
			AddButton("Edit", 90, new EventHandler(editClick));
			AddButton("Delete", 172, new EventHandler(deleteClick));
			AddButton("Close", 377, new EventHandler(closeClick));
			TaskManager.Manager.TaskList.ChangedEvent += new EventHandler(refresh);
			refresh(this, EventArgs.Empty);
			Win32.PrepareForm(this);
		}

		private void AddButton(string text, int left, EventHandler click) {
			Button button = new Button();
			button.Text = text;
			button.SetBounds(left, 226, 75, 25);
			button.Anchor = AnchorStyles.Bottom | (left > 300 ? AnchorStyles.Right : AnchorStyles.Left);
			button.Click += click;
			Controls.Add(button);
		}

		public static TaskListForm Instance() {
			if (list == null || list.IsDisposed) {
				list = new TaskListForm();
			}
			return list;
		}

		/// <summary> The task of the selected row, or null. </summary>
		public Task Selected {
			get { return view.SelectedItems.Count > 0 ? (Task)view.SelectedItems[0].Tag : null; }
		}

		public ListView List {
			get { return view; }
		}

		private void refresh(object by, EventArgs on) {
			view.Items.Clear();
			foreach (Task task in TaskManager.Manager.TaskList.ReminderTasks) {
				ListViewItem item = new ListViewItem(new string[] {
					task.Date.Date.ToString("g"),
					task.Date is Weekly ? ((Weekly)task.Date).DaysOfWeek.ToString() : "",
					task.Message});
				item.Tag = task;
				view.Items.Add(item);
			}
		}

		private void newClick(object by, EventArgs on) {
			if (NewTaskEvent != null) {
				NewTaskEvent(this, null);
			}
		}

		// The task is marked as being edited, so that saving it in the main window keeps it active.
		private void editClick(object by, EventArgs on) {
			Task task = Selected;
			if (task != null && EditTaskEvent != null) {
				task.State = TaskState.Edit;
				EditTaskEvent(this, task);
			}
		}

		private void deleteClick(object by, EventArgs on) {
			if (Selected != null) {
				TaskManager.Manager.TaskList.Remove(Selected);
			}
		}

		private void closeClick(object by, EventArgs on) {
			Close();
		}

		protected override void Dispose(bool disposing) {
			TaskManager.Manager.TaskList.ChangedEvent -= new EventHandler(refresh);
			base.Dispose(disposing);
		}
	}

	/// <summary> A dialog of labelled fields with OK and Cancel: the plain shape of the settings
	/// and the editors. </summary>
	public class EditDialog : Form {
		public EditDialog(Form owner, string title, int height) {
			Owner = owner;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, height);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(152, height - 34, 75, 25);
			ok.Click += new EventHandler(okClick);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(235, height - 34, 75, 25);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		protected void Add(string text, Control control, int top, int height) {
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, top + 3, 90, 20);
			control.SetBounds(105, top, 205, height);
			Controls.Add(label);
			Controls.Add(control);
		}

		/// <summary> Keeps the fields; false keeps the dialog open. </summary>
		protected virtual bool Save() {
			return true;
		}

		public void okClick(object by, EventArgs on) {
			if (Save()) {
				DialogResult = DialogResult.OK;
			}
		}
	}

	/// <summary> Settings: the tab shown at the start, hiding at the start, staying on top, starting
	/// with the system, the clock skin, the colours of the list rows and the password. </summary>
	public class SettingsForm : EditDialog {
		private ComboBox startUpTab = new ComboBox();
		private CheckBox startUpHide = new CheckBox();
		private CheckBox topMost = new CheckBox();
		private CheckBox autoRun = new CheckBox();
		private ComboBox skin = new ComboBox();
		private Button oddRow = new Button();
		private Button evenRow = new Button();
		private TextBox password = new TextBox();
		private TextBox confirm = new TextBox();

		public SettingsForm(TabControl.TabPageCollection pages) : base(null, "Settings", 290) {
			foreach (TabPage page in pages) {
				startUpTab.Items.Add(page.Text);
			}
			startUpTab.DropDownStyle = skin.DropDownStyle = ComboBoxStyle.DropDownList;
			startUpTab.SelectedIndex = Properties.StartUpTab < pages.Count ? Properties.StartUpTab : 0;
			startUpHide.Text = "Hide in the tray at the start";
			startUpHide.Checked = Properties.StartUpHide;
			topMost.Text = "Stay on top";
			topMost.Checked = Properties.TopMostShow;
			autoRun.Text = "Start with the system";
			autoRun.Checked = Properties.AutoRun;
			for (int number = 1; number <= TimeManager.Manager.SkinCount; number++) {
				skin.Items.Add("Skin " + number);
			}
			skin.SelectedIndex = TimeManager.Manager.CurrentSkin < skin.Items.Count ? TimeManager.Manager.CurrentSkin : -1;
			oddRow.BackColor = Properties.ColorOddRow;
			evenRow.BackColor = Properties.ColorEvenRow;
			oddRow.Click += new EventHandler(colorClick);
			evenRow.Click += new EventHandler(colorClick);
			password.PasswordChar = confirm.PasswordChar = '*';
			password.Text = confirm.Text = Properties.UserPassword;
			Add("Start-up tab:", startUpTab, 10, 22);
			Add("", startUpHide, 36, 22);
			Add("", topMost, 60, 22);
			Add("", autoRun, 84, 22);
			Add("Clock skin:", skin, 112, 22);
			Add("Row colours:", oddRow, 142, 25);
			oddRow.Width = evenRow.Width = 100;
			evenRow.SetBounds(210, 142, 100, 25);
			Controls.Add(evenRow);
			Add("Password:", password, 182, 22);
			Add("Confirm:", confirm, 210, 22);
			Win32.PrepareForm(this);
		}

		private void colorClick(object by, EventArgs on) {
			ColorDialog colors = new ColorDialog();
			colors.Color = ((Button)by).BackColor;
			if (colors.ShowDialog(this) == DialogResult.OK) {
				((Button)by).BackColor = colors.Color;
			}
		}

		protected override bool Save() {
			if (password.Text != confirm.Text) {
				MessageBox.Show(this, "The password and its confirmation differ.", Text);
				return false;
			}
			Properties.StartUpTab = startUpTab.SelectedIndex;
			Properties.StartUpHide = startUpHide.Checked;
			Properties.TopMostShow = topMost.Checked;
			Properties.AutoRun = autoRun.Checked;
			Properties.ColorOddRow = oddRow.BackColor;
			Properties.ColorEvenRow = evenRow.BackColor;
			// An empty password asks for none at the start.
			Properties.UserPassword = password.Text;
			Properties.UserPasswordHash = password.Text == "" ? "" : global::@as.PasswordDialog.Hash(password.Text);
			if (skin.SelectedIndex >= 0) {
				TimeManager.Manager.CurrentSkin = skin.SelectedIndex;
			}
			return true;
		}
	}

	/// <summary> A dialog that edits a task's message and date, the plain shape of the holiday and my-date editors. </summary>
	public class TaskDialog : EditDialog {
		protected TextBox message = new TextBox();
		protected DateTimePicker date = new DateTimePicker();

		public TaskDialog(Form owner, string title, string dateFormat, int height) : base(owner, title, height) {
			date.Format = DateTimePickerFormat.Custom;
			date.CustomFormat = dateFormat;
			Add("Date:", date, 10, 22);
			Add("Event:", message, 38, 22);
		}
	}

	/// <summary> Holiday editor: a new holiday (null) or one of the list. </summary>
	public class HolidayForm : TaskDialog {
		private Holiday holiday;

		public HolidayForm(Form owner, Holiday holiday) : base(owner, "Holiday", "MMMM dd", 110) {
			this.holiday = holiday;
			if (holiday != null) {
				message.Text = holiday.Message;
				date.Value = holiday.Date.Date;
			}
			Win32.PrepareForm(this);
		}

		// A holiday without a text is not kept. A day already past this year is kept for the next.
		protected override bool Save() {
			DateTime day = date.Value.Date;
			while (day < DateTime.Today) {
				day = day.AddYears(1);
			}
			if (message.Text.Length == 0) {
			} else if (holiday == null) {
				TaskManager.Manager.TaskList.Add(new Holiday(message.Text, new DateSet(day),
					TaskManager.Manager.GetSound(new global::Manager.Misc.Simple())));
			} else {
				holiday.Message = message.Text;
				holiday.Date.Date = day;
			}
			return true;
		}
	}

	/// <summary> My-date editor: the date, its event, notes and how many days before it tells,
	/// with the card that shows it. </summary>
	public class MyDateForm : TaskDialog {
		private MyDate myDate;
		private TextBox notes = new TextBox();
		private NumericUpDown notifyBefore = new NumericUpDown();
		private global::Clock.Productivity.MyDateControl card = new global::Clock.Productivity.MyDateControl();

		public MyDateForm(Form owner, MyDate myDate) : base(owner, "My date", "MMMM dd, yyyy", 250) {
			this.myDate = myDate;
			notes.Multiline = true;
			Add("Notes:", notes, 66, 36);
			Add("Days before:", notifyBefore, 106, 22);
			Add("", card, 134, 76);
			if (myDate != null) {
				message.Text = myDate.Message;
				notes.Text = myDate.Notes;
				date.Value = myDate.Date.Date;
				notifyBefore.Value = ((DateSet)myDate.Date).NotifyBefore;
			}
			date.ValueChanged += new EventHandler(showCard);
			message.TextChanged += new EventHandler(showCard);
			notes.TextChanged += new EventHandler(showCard);
			showCard(this, EventArgs.Empty);
			Win32.PrepareForm(this);
		}

		private void showCard(object by, EventArgs on) {
			card.Date = date.Value;
			card.Event = message.Text;
			card.Notes = notes.Text;
		}

		protected override bool Save() {
			DateSet day = new DateSet(date.Value.Date);
			// Mono's box takes a typed number into its value only on Enter, so the text shown counts
			int days;
			day.NotifyBefore = int.TryParse(notifyBefore.Text, out days) ? days : (int)notifyBefore.Value;
			if (message.Text.Length == 0) {
			} else if (myDate == null) {
				TaskManager.Manager.TaskList.Add(new MyDate(message.Text, notes.Text, day));
			} else {
				myDate.Message = message.Text;
				myDate.Notes = notes.Text;
				myDate.Date = day;
			}
			return true;
		}
	}

	/// <summary> Phone editor: a new phone (null) or one of the list. </summary>
	public class PhoneDialog : EditDialog {
		private Contact contact;
		private TextBox name = new TextBox();
		private TextBox lastName = new TextBox();
		private TextBox officePhone = new TextBox();

		public PhoneDialog(Form owner, Contact contact) : base(owner, "Phone", 130) {
			this.contact = contact;
			Add("Name:", name, 10, 22);
			Add("Last name:", lastName, 38, 22);
			Add("Office phone:", officePhone, 66, 22);
			if (contact != null) {
				name.Text = contact.Name;
				lastName.Text = contact.LastName;
				officePhone.Text = contact.OfficePhone;
			}
			Win32.PrepareForm(this);
		}

		protected override bool Save() {
			if (contact == null) {
				contact = new Contact();
				Phones.Manager.List.Add(contact);
			}
			contact.Name = name.Text;
			contact.LastName = lastName.Text;
			contact.OfficePhone = officePhone.Text;
			Phones.Manager.Save();
			return true;
		}
	}

	/// <summary> The cities the world clocks can show: a city is added with its time zone, or removed. </summary>
	public class ManageWorldTimes : Form {
		private ListBox cities = new ListBox();
		private TextBox name = new TextBox();
		private ComboBox zone = new ComboBox();

		public ManageWorldTimes(Form owner) {
			Owner = owner;
			Text = "World times";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 330);
			cities.SetBounds(8, 8, 304, 212);
			cities.DataSource = Cities.Manager.List;
			Controls.Add(cities);
			Controls.Add(Label("City:", 230));
			name.SetBounds(90, 228, 222, 20);
			Controls.Add(name);
			Controls.Add(Label("Time zone:", 258));
			zone.SetBounds(90, 256, 222, 21);
			zone.DropDownStyle = ComboBoxStyle.DropDownList;
			zone.Items.AddRange(Cities.Zones(false));
			Controls.Add(zone);
			AddButton("Add", 8, new EventHandler(addClick));
			AddButton("Remove", 90, new EventHandler(removeClick));
			CancelButton = AddButton("Close", 237, null);
			((Button)CancelButton).DialogResult = DialogResult.Cancel;
			Win32.PrepareForm(this);
		}

		private static Label Label(string text, int top) {
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, top, 80, 20);
			return label;
		}

		private Button AddButton(string text, int left, EventHandler click) {
			Button button = new Button();
			button.Text = text;
			button.SetBounds(left, 294, 75, 25);
			if (click != null) {
				button.Click += click;
			}
			Controls.Add(button);
			return button;
		}

		private void addClick(object by, EventArgs on) {
			if (name.Text.Length > 0 && zone.SelectedItem != null) {
				Cities.Manager.Add(new City(name.Text, ((City)zone.SelectedItem).TimeZoneIndex));
				cities.DataSource = Cities.Manager.List;
				cities.SelectedIndex = cities.Items.Count - 1;
				name.Text = "";
			}
		}

		private void removeClick(object by, EventArgs on) {
			if (cities.SelectedItem != null) {
				Cities.Manager.Remove(cities.SelectedItem);
				cities.DataSource = Cities.Manager.List;
			}
		}
	}

	/// <summary> The secondary window: every my date as a card, kept up to date. One window serves
	/// every call of Instance(). </summary>
	public class SecondaryForm : Form {
		private static SecondaryForm secondary;
		private FlowLayoutPanel cards = new FlowLayoutPanel();

		protected SecondaryForm() {
			Text = "My dates";
			ClientSize = new Size(220, 320);
			cards.Dock = DockStyle.Fill;
			cards.AutoScroll = true;
			Controls.Add(cards);
			TaskManager.Manager.TaskList.ChangedEvent += new EventHandler(refresh);
			refresh(this, EventArgs.Empty);
			Win32.PrepareForm(this);
		}

		private void refresh(object by, EventArgs on) {
			cards.Controls.Clear();
			foreach (MyDate myDate in TaskManager.Manager.TaskList.MyDateTasks) {
				global::Clock.Productivity.MyDateControl card = new global::Clock.Productivity.MyDateControl();
				card.Date = myDate.Date.Date;
				card.Event = myDate.Message;
				card.Notes = myDate.Notes;
				cards.Controls.Add(card);
			}
		}

		public static SecondaryForm Instance() {
			if (secondary == null || secondary.IsDisposed) {
				secondary = new SecondaryForm();
			}
			return secondary;
		}

		protected override void Dispose(bool disposing) {
			TaskManager.Manager.TaskList.ChangedEvent -= new EventHandler(refresh);
			base.Dispose(disposing);
		}
	}
}
