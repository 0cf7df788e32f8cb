namespace Reminder {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;

	using Lists = global::Manager.UI.GridHelper;
	using Phones = PhoneList;
	using Properties = global::Manager.Client.FolderSettings;
	using Contact = global::Alarm.SourceCode.Contact;

	// ---------------------------------------------------------------------
	/// <summary> Main reminder form: its controls, and the loaders of the phone and hidden-file lists. </summary>
	public partial class MainForm : Form, global::@bool.@as, global::@bool.ILanguageWindow, IReminderForm {

		private static DataGridTextBoxColumn Column(string header, string mapping) {
			DataGridTextBoxColumn column = new DataGridTextBoxColumn();
			column.HeaderText = header;
			column.MappingName = mapping;
			column.ReadOnly = true;
			return column;
		}

		private static void Place(Control parent, Control control, string text, int x, int y, int width, int height) {
			control.Text = text;
			control.SetBounds(x, y, width, height);
			parent.Controls.Add(control);
		}

		private static void Grid(DataGrid grid, DataGridTableStyle style, ContextMenu menu, params MenuItem[] items) {
			style.MappingName = "ArrayList";
			grid.TableStyles.Add(style);
			grid.CaptionVisible = false;
			grid.ReadOnly = true;
			grid.ContextMenu = menu;
			menu.MenuItems.AddRange(items);
		}

		private static MenuItem Item(MenuItem item, string text, EventHandler click) {
			item.Text = text;
			if (click != null) {
				item.Click += click;
			}
			return item;
		}

		/// <summary> InitializeComponent. </summary>
		private void InitializeComponent() {
			gd = new System.ComponentModel.Container();
			ge = new MenuItem(); gf = new TabPage(); gg = new TabPage(); gh = new TabPage(); gi = new GroupBox();
			gj = new Label(); gk = new Label(); gl = new Label(); gm = new Button(); gn = new CheckBox();
			go = new RichTextBox(); gp = new DateTimePicker(); gq = new CheckBox(); gr = new CheckBox(); gs = new CheckBox();
			gt = new CheckBox(); gu = new CheckBox(); gv = new RadioButton(); gw = new RadioButton(); gx = new Button();
			gy = new Button(); gz = new Button(); ha = new NotifyIcon(gd); hb = new ContextMenu(); hc = new MainMenu(gd);
			hd = new MenuItem(); he = new MenuItem(); hf = new MenuItem(); hg = new MenuItem(); hh = new MenuItem();
			hi = new MenuItem(); hj = new MenuItem(); hk = new MenuItem(); hl = new MenuItem(); hm = new MenuItem();
			hn = new MenuItem(); ho = new MenuItem(); hp = new RadioButton(); hq = new ComboBox(); hr = new TextBox();
			hs = new Button(); ht = new CheckBox(); hu = new OpenFileDialog(); hv = new TabControl(); hw = new GroupBox();
			hx = new DataGrid(); hy = new GroupBox(); hz = new RadioButton(); ia = new RadioButton(); ib = new DataGridTableStyle();
			ic = new RadioButton(); id = new RadioButton(); ie = new RadioButton(); ig = new ComboBox(); ih = new TextBox();
			ii = new Button(); ij = new Timer(gd); ik = new Timer(gd); ip = new TabPage(); iq = new GroupBox();
			ir = new GroupBox(); it = new Label(); iu = new Button(); iv = new Button(); iw = new Button();
			ix = new DataGrid(); iy = new ComboBox(); iz = new ComboBox(); ja = new ComboBox(); jb = new ComboBox();
			jc = new ClockFace(); jd = new ClockFace(); je = new Label(); jf = new ClockFace();
			jg = new DataGridTableStyle(); jl = new GroupBox(); jm = new MenuItem(); jn = new MenuItem();
			jo = new TrayMenuItem(); jp = new TrayMenuItem(); jq = new TrayMenuItem(); jr = new TrayMenuItem();
			js = new TrayMenuItem(); jt = new TrayMenuItem(); ju = new TrayMenuItem(); jv = new TrayMenuItem();
			jw = new TabPage(); jx = new ListBox(); jy = new Button(); jz = new Button(); ka = new Button(); kb = new Button();
			kc = new Button(); kd = new WebLink(); ke = new WebLink(); kf = new WebLink();
			kg = new GroupBox(); kh = new Label(); ki = new Label(); kj = new Label(); kk = new Label(); kl = new ImageList(gd);
			km = new WebLink(); kn = new Button(); ko = new ClockFace(); kp = new TabPage();
			kq = new ContextMenu(); kr = new MenuItem(); ks = new MenuItem(); kt = new MenuItem(); kv = new ContextMenu();
			kw = new MenuItem(); kx = new MenuItem(); ky = new MenuItem(); kz = new GroupBox(); la = new Label(); lb = new Label();
			lc = new Label(); ld = new Label(); le = new Label(); lf = new Label(); lg = new Label(); lh = new Label();
			li = new Label(); lj = new Label(); lk = new Label(); ll = new Label(); lm = new Button(); ln = new Button();
			lo = new DataGrid(); lp = new DataGridTableStyle(); lt = new DateTimePicker(); lu = new DateTimePicker();
			lw = new Label(); lx = new Label(); ly = new Label(); lz = new Label(); ma = new TrayMenuItem();
			mb = new ContextMenu(); mc = new MenuItem(); md = new MenuItem(); me = new MenuItem(); mf = new MenuItem();
			mg = new MenuItem(); mh = new MenuItem(); mi = new MenuItem(); mj = new MenuItem(); mk = new MenuItem();
			ml = new MenuItem(); mm = new Label(); mn = new Label(); mo = new MenuItem(); mp = new FolderBrowserDialog();
			mq = new MenuItem(); mr = new CheckBox(); ms = new CheckBox(); mt = new MenuItem(); mu = new TrayMenuItem();
			SuspendLayout();

			// main menu
			hc.MenuItems.AddRange(new MenuItem[] {hd, he, hf, hg, hm});
			Item(hd, "&Manager", null).MenuItems.AddRange(new MenuItem[] {jm, mq, mj, jn});
			Item(jm, "&Reminders...", new EventHandler(addTask));
			Item(mq, "My &dates window", new EventHandler(showSecondaryClick));
			Item(mj, "-", null);
			Item(jn, "E&xit", new EventHandler(exitClick));
			Item(he, "&Tools", null).MenuItems.AddRange(new MenuItem[] {ml, mo, mk, mt});
			Item(ml, "&Calculator", new EventHandler(calculatorClick));
			Item(mo, "&Date and time properties", new EventHandler(openDateTime_Click));
			Item(mk, "-", null);
			Item(mt, "Stay on &top", new EventHandler(toggleTopMost));
			Item(hf, "&Settings", new EventHandler(settingsClick));
			Item(hg, "&Language", null).MenuItems.AddRange(new MenuItem[] {hh, hi, hj, hk, hl});
			Item(hh, "English", new EventHandler(home_Click));
			Item(hi, "German", new EventHandler(german_Click));
			Item(hj, "French", new EventHandler(french_Click));
			Item(hk, "Spanish", new EventHandler(spanish_Click));
			Item(hl, "Russian", new EventHandler(russian_Click));
			Item(hm, "&Help", null).MenuItems.AddRange(new MenuItem[] {ge, hn, mf, mg, mh, mi, ho});
			Item(ge, "&Contents", new EventHandler(content_Click));
			Item(hn, "&Home page", new EventHandler(linkLabel1_LinkClicked));
			Item(mf, "Send an &idea", new EventHandler(linkLabel5_Click));
			Item(mg, "&Report a bug", new EventHandler(linkLabel6_Click));
			Item(mh, "&Maker's home page", new EventHandler(linkLabel3_LinkClicked));
			Item(mi, "Re&gistration...", new EventHandler(registrationClick));
			Item(ho, "&About...", new EventHandler(aboutClick));

			// tray icon and its menu; Mono's NotifyIcon(container) leaves the icon out of gd, and a
			// finalizer removing it from the tray at the exit can spin for ever
			gd.Add(ha);
			ha.Icon = SystemIcons.Application;
			ha.Text = "Reminder";
			ha.Click += new EventHandler(notifyIcon_Click);
			ha.DoubleClick += new EventHandler(doubleClickIcon);
			ha.MouseDown += new MouseEventHandler(mouseDown);
			hb.MenuItems.AddRange(new MenuItem[] {mu, jv, jq, jp, jr, js, ma, jt, ju, jo});
			Item(mu, "Stay on top", new EventHandler(toggleTopMost));
			Item(jv, "-", null);
			Item(jq, "Reminders...", new EventHandler(addTask));
			Item(jp, "New reminder", new EventHandler(showReminder));
			Item(jr, "Holidays", new EventHandler(holidayClick));
			Item(js, "My dates", new EventHandler(datesClick));
			Item(ma, "Phones", new EventHandler(phonesClick));
			Item(jt, "World time", new EventHandler(worldTimeClick));
			Item(ju, "Hidden files", new EventHandler(hideFileClick));
			Item(jo, "Exit", new EventHandler(exitClick));

			// timers: ik drives the clocks and the tasks, ij runs once after loading
			ik.Interval = 1000;
			ik.Tick += new EventHandler(timer_Tick);
			ij.Interval = 100;
			ij.Tick += new EventHandler(form_Load);
			hu.Filter = "Sound files (*.wav)|*.wav|All files (*.*)|*.*";

			// tabs
			hv.Dock = DockStyle.Fill;
			hv.ImageList = kl;
			hv.Controls.AddRange(new Control[] {gf, gg, ip, jw, kp, gh});
			hv.SelectedIndexChanged += new EventHandler(tabChanged);
			gf.Text = "Reminder"; gg.Text = "Holidays"; ip.Text = "My dates"; jw.Text = "Phones"; kp.Text = "World time"; gh.Text = "Hidden files";

			// reminder
			Place(gf, gj, "Message:", 8, 10, 80, 18);
			Place(gf, lw, "Now:", 250, 10, 118, 18);
			lw.TextAlign = ContentAlignment.TopRight;
			Place(gf, gp, "", 372, 6, 170, 20);
			gp.Format = DateTimePickerFormat.Custom;
			gp.CustomFormat = "dd MMM yyyy  HH:mm:ss";
			gp.Enabled = false;
			Place(gf, go, "", 8, 30, 534, 70);
			Place(gf, gk, "Date:", 8, 111, 45, 18);
			Place(gf, lu, "", 55, 108, 130, 20);
			lu.Format = DateTimePickerFormat.Short;
			Place(gf, gl, "Time:", 200, 111, 45, 18);
			Place(gf, lt, "", 247, 108, 100, 20);
			lt.Format = DateTimePickerFormat.Time;
			lt.ShowUpDown = true;
			Place(gf, gi, "Repeat on", 8, 136, 534, 48);
			CheckBox[] days = new CheckBox[] {gn, gq, gr, gs, gt, ht, gu, mr};
			string[] dayNames = new string[] {"Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun", "All"};
			for (int day = 0; day < days.Length; day++) {
				Place(gi, days[day], dayNames[day], 10 + day * 64, 18, 60, 22);
			}
			mr.CheckedChanged += new EventHandler(selectAllClick);
			Place(gf, ir, "Sound", 8, 190, 534, 80);
			Place(ir, gw, "Silent", 10, 18, 90, 22);
			Place(ir, gv, "Standard:", 10, 46, 110, 22);
			Place(ir, hq, "", 122, 46, 95, 21);
			hq.DropDownStyle = ComboBoxStyle.DropDownList;
			hq.Items.AddRange(new object[] {"Ring", "Beep", "Tango"});
			Place(ir, hp, "File:", 225, 46, 70, 22);
			Place(ir, hr, "", 297, 46, 190, 20);
			Place(ir, hs, "...", 492, 45, 32, 23);
			hs.Click += new EventHandler(browseClick);
			gv.CheckedChanged += new EventHandler(radioCheckedChanged);
			hp.CheckedChanged += new EventHandler(radioCheckedChanged);
			gw.CheckedChanged += new EventHandler(radioCheckedChanged);
			Place(gf, gx, "Add", 8, 280, 80, 25);
			gx.Click += new EventHandler(addClick);
			Place(gf, gz, "Reminders...", 94, 280, 100, 25);
			gz.Click += new EventHandler(addTask);
			Place(gf, gy, "Close", 376, 280, 80, 25);
			gy.Click += new EventHandler(closeClick);
			Place(gf, gm, "Help", 462, 280, 80, 25);
			gm.Click += new EventHandler(help_Click);
			Place(gf, mm, "Reminder", 8, 310, 10, 10);
			Place(gf, mn, "The calculator could not be started.", 20, 310, 10, 10);
			mm.Visible = mn.Visible = false;

			// holidays
			Place(gg, hy, "", 8, 6, 400, 240);
			Place(hy, hx, "", 8, 18, 384, 214);
			ib.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
				il = Column("Month", "Month"), im = Column("Day", "Day"), io = Column("Event", "Message")});
			Grid(hx, ib, kq, kr, ks, kt);
			Item(kr, "Add", new EventHandler(holidayAdd_Click));
			Item(ks, "Edit", new EventHandler(holidayEdit_Click));
			Item(kt, "Delete", new EventHandler(holidayDelete_Click));
			Place(gg, kd, "Today", 420, 14, 120, 18);
			Place(gg, ke, "This month", 420, 36, 120, 18);
			Place(gg, kf, "All", 420, 58, 120, 18);
			Place(gg, km, "Help", 420, 80, 120, 18);
			kd.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayToday_Click);
			ke.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayClick2);
			kf.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayClickAll);
			km.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayRefresh_Click);
			// holidays are added, edited and deleted from the grid's menu (kr, ks, kt) and by a
			// double-click, which the registration state turns on and off
			Place(gg, hw, "Holiday alert", 8, 250, 534, 80);
			Place(hw, ia, "On", 10, 18, 50, 22);
			Place(hw, hz, "Off", 62, 18, 56, 22);
			ia.CheckedChanged += new EventHandler(hideTaskStartUp_CheckedChanged);
			Panel sound = new Panel();
			Place(hw, sound, "", 120, 12, 410, 64);
			Place(sound, ie, "Silent", 0, 6, 100, 22);
			Place(sound, ic, "Standard:", 0, 34, 110, 22);
			Place(sound, ig, "", 112, 34, 80, 21);
			ig.DropDownStyle = ComboBoxStyle.DropDownList;
			ig.Items.AddRange(new object[] {"Ring", "Beep", "Tango"});
			Place(sound, id, "File:", 196, 34, 70, 22);
			Place(sound, ih, "", 268, 34, 100, 20);
			Place(sound, ii, "...", 372, 33, 32, 23);
			ii.Click += new EventHandler(hideTaskBrowse_Click);
			ic.CheckedChanged += new EventHandler(hideTask_CheckedChanged);
			id.CheckedChanged += new EventHandler(hideTask_CheckedChanged);
			ie.CheckedChanged += new EventHandler(hideTask_CheckedChanged);
			ig.SelectedIndexChanged += new EventHandler(hideTask_CheckedChanged);

			// my dates
			Place(ip, jl, "", 8, 6, 400, 280);
			Place(jl, ix, "", 8, 18, 384, 254);
			jg.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
				jh = Column("No", "Number"), ji = Column("Date", "Date"), jk = Column("Days", "Notify"), jj = Column("Event", "Event")});
			Grid(ix, jg, kv, kw, kx, ky);
			ix.DoubleClick += new EventHandler(editDate_Click);
			Item(kw, "Add", new EventHandler(addDate_Click));
			Item(kx, "Edit", new EventHandler(editDate_Click));
			Item(ky, "Delete", new EventHandler(deleteDate_Click));
			Place(ip, iq, "", 416, 6, 126, 160);
			Place(iq, iw, "Add", 18, 20, 90, 25);
			Place(iq, iu, "Edit", 18, 52, 90, 25);
			Place(iq, iv, "Delete", 18, 84, 90, 25);
			Place(iq, kn, "Help", 18, 124, 90, 25);
			iw.Click += new EventHandler(addDateButton_Click);
			iu.Click += new EventHandler(editDate_Click);
			iv.Click += new EventHandler(deleteDate_Click);
			kn.Click += new EventHandler(datesHelp_Click);
			Place(ip, it, "A date is told the set number of days before it comes.", 8, 294, 534, 18);

			// phones
			Place(jw, lo, "", 8, 8, 400, 220);
			lp.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
				ls = Column("Name", "Name"), lq = Column("Last name", "LastName"), lr = Column("Office phone", "OfficePhone")});
			Grid(lo, lp, mb, mc, md, me);
			Item(mc, "Add", new EventHandler(phoneAdd_Click));
			Item(md, "Edit", new EventHandler(phoneEdit_Click));
			Item(me, "Delete", new EventHandler(phoneDelete_Click));
			lo.DoubleClick += new EventHandler(phoneEdit_Click);
			lo.CurrentCellChanged += new EventHandler(phoneSelected);
			Place(jw, ln, "Add", 420, 8, 90, 25);
			Place(jw, lm, "Delete", 420, 40, 90, 25);
			ln.Click += new EventHandler(phoneAdd_Click);
			lm.Click += new EventHandler(phoneDelete_Click);
			Place(jw, kz, "Details", 8, 234, 534, 80);
			Label[] details = new Label[] {la, lb, lc, ld, le, lf};
			string[] captions = new string[] {"Name:", "Last name:", "Office phone:"};
			for (int line = 0; line < details.Length; line += 2) {
				Place(kz, details[line], captions[line / 2], 10, 18 + line * 10, 85, 18);
				Place(kz, details[line + 1], "", 97, 18 + line * 10, 430, 18);
			}

			// world time
			Place(kp, kg, "Cities", 8, 6, 534, 250);
			Label[] cities = new Label[] {kh, ki, kj, kk};
			ComboBox[] boxes = new ComboBox[] {jb, ja, iz, iy};
			ClockFace[] clocks = new ClockFace[] {jd, jc, jf, ko};
			for (int city = 0; city < 4; city++) {
				Place(kg, cities[city], "City " + (city + 1), 10 + city * 130, 20, 120, 18);
				Place(kg, boxes[city], "", 10 + city * 130, 40, 120, 21);
				boxes[city].DropDownStyle = ComboBoxStyle.DropDownList;
				// each box keeps its own place in the shared city list
				boxes[city].BindingContext = new BindingContext();
				boxes[city].SelectedIndexChanged += new EventHandler(wtCity1_SelectedIndexChanged);
				Place(kg, clocks[city], "", 10 + city * 130, 70, 120, 120);
			}
			Place(kg, lx, "UTC:", 10, 205, 40, 18);
			Place(kg, je, "", 52, 205, 120, 18);
			Place(kp, ms, "Transparent", 8, 264, 140, 22);
			ms.CheckedChanged += new EventHandler(wtBack_CheckedChanged);
			Place(kp, kb, "Cities...", 376, 264, 80, 25);
			Place(kp, kc, "Help", 462, 264, 80, 25);
			kb.Click += new EventHandler(wtAdd_Click);
			kc.Click += new EventHandler(wtRefresh_Click);

			// hidden files
			Place(gh, ly, "Hidden files:", 8, 8, 200, 18);
			Place(gh, jx, "", 8, 28, 534, 250);
			Place(gh, lz, "These files and folders are kept hidden.", 8, 284, 534, 18);
			mp.Description = "Folder to hide";

			// form
			ClientSize = new Size(560, 392);
			Controls.Add(hv);
			Menu = hc;
			Icon = SystemIcons.Application;
			MaximizeBox = false;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = true;
			Text = "Reminder";
			Shown += new EventHandler(form_Shown);
			Resize += new EventHandler(formResize);
			VisibleChanged += new EventHandler(refreshColor);
			HelpRequested += new HelpEventHandler(helpRequested);
			ResumeLayout(false);
		}

		/// <summary> Fills the reminder editor and applies the colour and top-most settings. </summary>
		private void initializeState() {
			// Mono's DataGrid takes a current row only once its window exists, also on a tab not shown.
			foreach (DataGrid grid in new DataGrid[] {hx, ix, lo}) {
				grid.CreateControl();
				IntPtr window = grid.Handle;
			}
			clearTask();
			refreshColor(this, EventArgs.Empty);
		}

		// ---------------------------------------------------------------------
		private void loadPhonesList() {
			Lists.Initialize(lo, Properties.ColorOddRow, Properties.ColorEvenRow);
			refreshPhones(Phones.Manager, null);
			Phones.Manager.ChangedEvent += new WindowHelper.Handler(refreshPhones);
		}

		private static Type emptyPhone;

		private void refreshPhones(object by, object on) {
			if (emptyPhone == null) {
				emptyPhone = Lists.CreateEmptyType(typeof(Contact));
			}
			Lists.SetDataSource(lo, Phones.Manager.List, Activator.CreateInstance(emptyPhone));
			phoneSelected(lo, EventArgs.Empty);
		}

		private void phoneSelected(object by, EventArgs on) {
			Contact phone = Lists.GetCurrent(lo, null) as Contact;
			lb.Text = phone == null ? "" : phone.Name;
			ld.Text = phone == null ? "" : phone.LastName;
			lf.Text = phone == null ? "" : phone.OfficePhone;
		}

		private void phoneAdd_Click(object by, EventArgs on) {
			new PhoneDialog(this, null).ShowDialog(this);
		}

		private void phoneEdit_Click(object by, EventArgs on) {
			Contact phone = Lists.GetCurrent(lo, null) as Contact;
			if (phone != null) {
				new PhoneDialog(this, phone).ShowDialog(this);
			}
		}

		private void phoneDelete_Click(object by, EventArgs on) {
			Contact phone = Lists.GetCurrent(lo, null) as Contact;
			if (phone != null) {
				Phones.Manager.List.Remove(phone);
				Phones.Manager.Save();
			}
		}

		private void loadHiddenFiles() {
			global::Clock.Productivity.TaskLists hidden = (global::Clock.Productivity.TaskLists)global::Clock.Productivity.XmlObjectIO.ReadObject(
				System.IO.Path.Combine(System.IO.Path.GetDirectoryName(global::Manager.Program.SettingsPath), "hiddenfiles.xml"), typeof(global::Clock.Productivity.TaskLists));
			jx.Items.Clear();
			if (hidden != null && hidden.Filenames != null) {
				jx.Items.AddRange(hidden.Filenames.ToArray());
			}
		}
	}
}
