namespace @as {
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
	using Win32       = global::@class.@byte;

	/// <summary> The reminders in a list: New, Edit (in the main window) and Delete. One list
	/// window serves every call of @as(). </summary>
	public class @double : Form {
		private static @double list;
		private ListView view = new ListView();

		public event Win32.h EditTaskEvent;
		public event Win32.h NewTaskEvent;

		protected @double() {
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
			Win32.@abstract(this);
		}

		private void AddButton(string text, int left, EventHandler click) {
			Button button = new Button();
			button.Text = text;
			button.SetBounds(left, 226, 75, 25);
			button.Anchor = AnchorStyles.Bottom | (left > 300 ? AnchorStyles.Right : AnchorStyles.Left);
			button.Click += click;
			Controls.Add(button);
		}

		public static @double @as() {
			if (list == null || list.IsDisposed) {
				list = new @double();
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

	/// <summary> Settings: the tab shown at the start, hiding at the start, staying on top and the password. </summary>
	public class @const : Form {
		private ComboBox startUpTab = new ComboBox();
		private CheckBox startUpHide = new CheckBox();
		private CheckBox topMost = new CheckBox();
		private TextBox password = new TextBox();
		private TextBox confirm = new TextBox();

		public @const(TabControl.TabPageCollection pages) {
			Text = "Settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 200);
			foreach (TabPage page in pages) {
				startUpTab.Items.Add(page.Text);
			}
			startUpTab.DropDownStyle = ComboBoxStyle.DropDownList;
			startUpTab.SelectedIndex = Properties.StartUpTab < pages.Count ? Properties.StartUpTab : 0;
			startUpHide.Text = "Hide in the tray at the start";
			startUpHide.Checked = Properties.StartUpHide;
			topMost.Text = "Stay on top";
			topMost.Checked = Properties.TopMostShow;
			password.PasswordChar = confirm.PasswordChar = '*';
			password.Text = confirm.Text = Properties.UserPassword;
			Add("Start-up tab:", startUpTab, 10);
			Add("", startUpHide, 38);
			Add("", topMost, 64);
			Add("Password:", password, 96);
			Add("Confirm:", confirm, 124);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(152, 164, 75, 25);
			ok.Click += new EventHandler(okClick);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(235, 164, 75, 25);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Win32.@abstract(this);
		}

		private void Add(string text, Control control, int top) {
			Label label = new Label();
			label.Text = text;
			label.SetBounds(10, top + 3, 90, 20);
			control.SetBounds(105, top, 205, 22);
			Controls.Add(label);
			Controls.Add(control);
		}

		public void okClick(object by, EventArgs on) {
			if (password.Text != confirm.Text) {
				MessageBox.Show(this, "The password and its confirmation differ.", Text);
				return;
			}
			Properties.StartUpTab = startUpTab.SelectedIndex;
			Properties.StartUpHide = startUpHide.Checked;
			Properties.TopMostShow = topMost.Checked;
			// An empty password asks for none at the start.
			Properties.UserPassword = password.Text;
			Properties.UserPasswordHash = password.Text == "" ? "" : @bool.Hash(password.Text);
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary> A dialog that edits a task's message and date, the plain shape of the holiday and my-date editors. </summary>
	public class TaskDialog : Form {
		protected TextBox message = new TextBox();
		protected DateTimePicker date = new DateTimePicker();

		public TaskDialog(Form owner, string title, string dateFormat) {
			Owner = owner;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 170);
			date.Format = DateTimePickerFormat.Custom;
			date.CustomFormat = dateFormat;
			Add("Date:", date, 10, 22);
			Add("Event:", message, 38, 22);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(152, 136, 75, 25);
			ok.Click += new EventHandler(okClick);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(235, 136, 75, 25);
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

		protected virtual void Save() {
		}

		private void okClick(object by, EventArgs on) {
			if (message.Text.Length > 0) {
				Save();
			}
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary> Holiday editor: a new holiday (null) or one of the list. </summary>
	public class @base : TaskDialog {
		private Holiday holiday;

		public @base(Form owner, Holiday holiday) : base(owner, "Holiday", "MMMM dd") {
			this.holiday = holiday;
			if (holiday != null) {
				message.Text = holiday.Message;
				date.Value = holiday.Date.Date;
			}
			Win32.@abstract(this);
		}

		protected override void Save() {
			if (holiday == null) {
				TaskManager.Manager.TaskList.Add(new Holiday(message.Text, new DateSet(date.Value.Date),
					TaskManager.Manager.GetSound(new global::Manager.Misc.Simple())));
			} else {
				holiday.Message = message.Text;
				holiday.Date.Date = date.Value.Date;
			}
		}
	}

	/// <summary> My-date editor: the date, its event, notes and how many days before it tells. </summary>
	public class @byte : TaskDialog {
		private MyDate myDate;
		private TextBox notes = new TextBox();
		private NumericUpDown notifyBefore = new NumericUpDown();

		public @byte(Form owner, MyDate myDate) : base(owner, "My date", "MMMM dd, yyyy") {
			this.myDate = myDate;
			notes.Multiline = true;
			Add("Notes:", notes, 66, 36);
			Add("Days before:", notifyBefore, 106, 22);
			if (myDate != null) {
				message.Text = myDate.Message;
				notes.Text = myDate.Notes;
				date.Value = myDate.Date.Date;
				notifyBefore.Value = ((DateSet)myDate.Date).NotifyBefore;
			}
			Win32.@abstract(this);
		}

		protected override void Save() {
			DateSet day = new DateSet(date.Value.Date);
			day.NotifyBefore = (int)notifyBefore.Value;
			if (myDate == null) {
				TaskManager.Manager.TaskList.Add(new MyDate(message.Text, notes.Text, day));
			} else {
				myDate.Message = message.Text;
				myDate.Notes = notes.Text;
				myDate.Date = day;
			}
		}
	}

	/// <summary> The cities the world clocks can show. </summary>
	public class @else : Form {
		public @else(Form owner) {
			Owner = owner;
			Text = "World times";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 300);
			ListBox cities = new ListBox();
			cities.Dock = DockStyle.Fill;
			cities.DataSource = global::@class.p.Manager.List;
			Controls.Add(cities);
			Win32.@abstract(this);
		}
	}

	/// <summary> The secondary window: every my date as a card. One window serves every call of @as(). </summary>
	public class @do : Form {
		private static @do secondary;

		protected @do() {
			Text = "My dates";
			ClientSize = new Size(220, 320);
			FlowLayoutPanel cards = new FlowLayoutPanel();
			cards.Dock = DockStyle.Fill;
			cards.AutoScroll = true;
			Controls.Add(cards);
			foreach (MyDate myDate in TaskManager.Manager.TaskList.MyDateTasks) {
				global::Clock.Productivity.MyDateControl card = new global::Clock.Productivity.MyDateControl();
				card.Date = myDate.Date.Date;
				card.Event = myDate.Message;
				card.Notes = myDate.Notes;
				cards.Controls.Add(card);
			}
			Win32.@abstract(this);
		}

		public static @do @as() {
			if (secondary == null || secondary.IsDisposed) {
				secondary = new @do();
			}
			return secondary;
		}
	}
}
