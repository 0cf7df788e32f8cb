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
			components = new System.ComponentModel.Container();
			helpMenu = new MenuItem(); reminderTab = new TabPage(); holidaysTab = new TabPage(); hiddenFilesTab = new TabPage(); repeatGroup = new GroupBox();
			messageLabel = new Label(); dateLabel = new Label(); timeLabel = new Label(); helpButton = new Button(); mondayBox = new CheckBox();
			messageText = new RichTextBox(); nowPicker = new DateTimePicker(); tuesdayBox = new CheckBox(); wednesdayBox = new CheckBox(); thursdayBox = new CheckBox();
			fridayBox = new CheckBox(); sundayBox = new CheckBox(); standardSoundRadio = new RadioButton(); silentRadio = new RadioButton(); addButton = new Button();
			closeButton = new Button(); remindersButton = new Button(); notifyIcon = new NotifyIcon(components); trayMenu = new ContextMenu(); mainMenu = new MainMenu(components);
			managerMenu = new MenuItem(); toolsMenu = new MenuItem(); settingMenu = new MenuItem(); languageMenu = new MenuItem(); englishMenu = new MenuItem();
			germanMenu = new MenuItem(); frenchMenu = new MenuItem(); spanishMenu = new MenuItem(); russianMenu = new MenuItem(); helpMenuMain = new MenuItem();
			homePageMenu = new MenuItem(); aboutMenu = new MenuItem(); fileSoundRadio = new RadioButton(); standardSoundBox = new ComboBox(); soundFileText = new TextBox();
			browseButton = new Button(); saturdayBox = new CheckBox(); soundFileDialog = new OpenFileDialog(); tabControl = new TabControl(); holidayAlertGroup = new GroupBox();
			holidaysGrid = new DataGrid(); holidaysGroup = new GroupBox(); holidayAlertOff = new RadioButton(); holidayAlertOn = new RadioButton(); holidaysTableStyle = new DataGridTableStyle();
			holidayStandardRadio = new RadioButton(); holidayFileRadio = new RadioButton(); holidaySilentRadio = new RadioButton(); holidaySoundBox = new ComboBox(); holidaySoundFileText = new TextBox();
			holidayBrowseButton = new Button(); loadTimer = new Timer(components); clockTimer = new Timer(components); myDatesTab = new TabPage(); myDateButtonsGroup = new GroupBox();
			soundGroup = new GroupBox(); myDatesNoteLabel = new Label(); editDateButton = new Button(); deleteDateButton = new Button(); addDateButton = new Button();
			myDatesGrid = new DataGrid(); city4Box = new ComboBox(); city3Box = new ComboBox(); city2Box = new ComboBox(); city1Box = new ComboBox();
			city2Clock = new ClockFace(); city1Clock = new ClockFace(); utcTimeLabel = new Label(); city3Clock = new ClockFace();
			myDatesTableStyle = new DataGridTableStyle(); myDatesGroup = new GroupBox(); remindersMenu = new MenuItem(); exitMenu = new MenuItem();
			exitMenuTray = new TrayMenuItem(); reminderMenuTray = new TrayMenuItem(); managerMenuTray = new TrayMenuItem(); holidayMenuTray = new TrayMenuItem();
			myDateMenuTray = new TrayMenuItem(); worldTimeMenuTray = new TrayMenuItem(); hideFileMenuTray = new TrayMenuItem(); traySeparator = new TrayMenuItem();
			phonesTab = new TabPage(); hiddenFilesList = new ListBox(); jy = new Button(); jz = new Button(); ka = new Button(); citiesButton = new Button();
			worldTimeHelpButton = new Button(); todayLink = new WebLink(); thisMonthLink = new WebLink(); allHolidaysLink = new WebLink();
			citiesGroup = new GroupBox(); city1Label = new Label(); city2Label = new Label(); city3Label = new Label(); city4Label = new Label(); tabImages = new ImageList(components);
			holidaysHelpLink = new WebLink(); datesHelpButton = new Button(); city4Clock = new ClockFace(); worldTimeTab = new TabPage();
			holidayGridMenu = new ContextMenu(); holidayAddMenu = new MenuItem(); holidayEditMenu = new MenuItem(); holidayDeleteMenu = new MenuItem(); myDateGridMenu = new ContextMenu();
			myDateAddMenu = new MenuItem(); myDateEditMenu = new MenuItem(); myDateDeleteMenu = new MenuItem(); phoneDetailsGroup = new GroupBox(); phoneNameLabel = new Label(); phoneNameValue = new Label();
			phoneLastNameLabel = new Label(); phoneLastNameValue = new Label(); phoneOfficePhoneLabel = new Label(); phoneOfficePhoneValue = new Label(); lg = new Label(); lh = new Label();
			li = new Label(); lj = new Label(); lk = new Label(); ll = new Label(); deletePhoneButton = new Button(); addPhoneButton = new Button();
			phonesGrid = new DataGrid(); phonesTableStyle = new DataGridTableStyle(); timePicker = new DateTimePicker(); datePicker = new DateTimePicker();
			nowLabel = new Label(); utcLabel = new Label(); hiddenFilesLabel = new Label(); hiddenFilesNoteLabel = new Label(); phoneMenuTray = new TrayMenuItem();
			phoneGridMenu = new ContextMenu(); phoneAddMenu = new MenuItem(); phoneEditMenu = new MenuItem(); phoneDeleteMenu = new MenuItem(); sendIdeaMenu = new MenuItem();
			reportBugMenu = new MenuItem(); galvadorHomeMenu = new MenuItem(); registrationMenu = new MenuItem(); managerSeparator = new MenuItem(); toolsSeparator = new MenuItem();
			calculatorMenu = new MenuItem(); calculatorErrorCaption = new Label(); calculatorErrorText = new Label(); dateTimePropertiesMenu = new MenuItem(); hiddenFolderDialog = new FolderBrowserDialog();
			myDatesWindowMenu = new MenuItem(); allDaysBox = new CheckBox(); transparentBox = new CheckBox(); stayOnTopMenu = new MenuItem(); topMostMenuTray = new TrayMenuItem();
			SuspendLayout();

			// main menu
			mainMenu.MenuItems.AddRange(new MenuItem[] {managerMenu, toolsMenu, settingMenu, languageMenu, helpMenuMain});
			Item(managerMenu, "&Manager", null).MenuItems.AddRange(new MenuItem[] {remindersMenu, myDatesWindowMenu, managerSeparator, exitMenu});
			Item(remindersMenu, "&Reminders...", new EventHandler(addTask));
			Item(myDatesWindowMenu, "My &dates window", new EventHandler(showSecondaryClick));
			Item(managerSeparator, "-", null);
			Item(exitMenu, "E&xit", new EventHandler(exitClick));
			Item(toolsMenu, "&Tools", null).MenuItems.AddRange(new MenuItem[] {calculatorMenu, dateTimePropertiesMenu, toolsSeparator, stayOnTopMenu});
			Item(calculatorMenu, "&Calculator", new EventHandler(calculatorClick));
			Item(dateTimePropertiesMenu, "&Date and time properties", new EventHandler(openDateTime_Click));
			Item(toolsSeparator, "-", null);
			Item(stayOnTopMenu, "Stay on &top", new EventHandler(toggleTopMost));
			Item(settingMenu, "&Settings", new EventHandler(settingsClick));
			Item(languageMenu, "&Language", null).MenuItems.AddRange(new MenuItem[] {englishMenu, germanMenu, frenchMenu, spanishMenu, russianMenu});
			Item(englishMenu, "English", new EventHandler(home_Click));
			Item(germanMenu, "German", new EventHandler(german_Click));
			Item(frenchMenu, "French", new EventHandler(french_Click));
			Item(spanishMenu, "Spanish", new EventHandler(spanish_Click));
			Item(russianMenu, "Russian", new EventHandler(russian_Click));
			Item(helpMenuMain, "&Help", null).MenuItems.AddRange(new MenuItem[] {helpMenu, homePageMenu, sendIdeaMenu, reportBugMenu, galvadorHomeMenu, registrationMenu, aboutMenu});
			Item(helpMenu, "&Contents", new EventHandler(content_Click));
			Item(homePageMenu, "&Home page", new EventHandler(linkLabel1_LinkClicked));
			Item(sendIdeaMenu, "Send an &idea", new EventHandler(linkLabel5_Click));
			Item(reportBugMenu, "&Report a bug", new EventHandler(linkLabel6_Click));
			Item(galvadorHomeMenu, "&Maker's home page", new EventHandler(linkLabel3_LinkClicked));
			Item(registrationMenu, "Re&gistration...", new EventHandler(registrationClick));
			Item(aboutMenu, "&About...", new EventHandler(aboutClick));

			// tray icon and its menu; Mono's NotifyIcon(container) leaves the icon out of components, and a
			// finalizer removing it from the tray at the exit can spin for ever
			components.Add(notifyIcon);
			notifyIcon.Icon = SystemIcons.Application;
			notifyIcon.Text = "Reminder";
			notifyIcon.Click += new EventHandler(notifyIcon_Click);
			notifyIcon.DoubleClick += new EventHandler(doubleClickIcon);
			notifyIcon.MouseDown += new MouseEventHandler(mouseDown);
			trayMenu.MenuItems.AddRange(new MenuItem[] {topMostMenuTray, traySeparator, managerMenuTray, reminderMenuTray, holidayMenuTray, myDateMenuTray, phoneMenuTray, worldTimeMenuTray, hideFileMenuTray, exitMenuTray});
			Item(topMostMenuTray, "Stay on top", new EventHandler(toggleTopMost));
			Item(traySeparator, "-", null);
			Item(managerMenuTray, "Reminders...", new EventHandler(addTask));
			Item(reminderMenuTray, "New reminder", new EventHandler(showReminder));
			Item(holidayMenuTray, "Holidays", new EventHandler(holidayClick));
			Item(myDateMenuTray, "My dates", new EventHandler(datesClick));
			Item(phoneMenuTray, "Phones", new EventHandler(phonesClick));
			Item(worldTimeMenuTray, "World time", new EventHandler(worldTimeClick));
			Item(hideFileMenuTray, "Hidden files", new EventHandler(hideFileClick));
			Item(exitMenuTray, "Exit", new EventHandler(exitClick));

			// timers: clockTimer drives the clocks and the tasks, loadTimer runs once after loading
			clockTimer.Interval = 1000;
			clockTimer.Tick += new EventHandler(timer_Tick);
			loadTimer.Interval = 100;
			loadTimer.Tick += new EventHandler(form_Load);
			soundFileDialog.Filter = "Sound files (*.wav)|*.wav|All files (*.*)|*.*";

			// tabs
			tabControl.Dock = DockStyle.Fill;
			tabControl.ImageList = tabImages;
			tabControl.Controls.AddRange(new Control[] {reminderTab, holidaysTab, myDatesTab, phonesTab, worldTimeTab, hiddenFilesTab});
			tabControl.SelectedIndexChanged += new EventHandler(tabChanged);
			reminderTab.Text = "Reminder"; holidaysTab.Text = "Holidays"; myDatesTab.Text = "My dates"; phonesTab.Text = "Phones"; worldTimeTab.Text = "World time"; hiddenFilesTab.Text = "Hidden files";

			// reminder
			Place(reminderTab, messageLabel, "Message:", 8, 10, 80, 18);
			Place(reminderTab, nowLabel, "Now:", 250, 10, 118, 18);
			nowLabel.TextAlign = ContentAlignment.TopRight;
			Place(reminderTab, nowPicker, "", 372, 6, 170, 20);
			nowPicker.Format = DateTimePickerFormat.Custom;
			nowPicker.CustomFormat = "dd MMM yyyy  HH:mm:ss";
			nowPicker.Enabled = false;
			Place(reminderTab, messageText, "", 8, 30, 534, 70);
			Place(reminderTab, dateLabel, "Date:", 8, 111, 45, 18);
			Place(reminderTab, datePicker, "", 55, 108, 130, 20);
			datePicker.Format = DateTimePickerFormat.Short;
			Place(reminderTab, timeLabel, "Time:", 200, 111, 45, 18);
			Place(reminderTab, timePicker, "", 247, 108, 100, 20);
			timePicker.Format = DateTimePickerFormat.Time;
			timePicker.ShowUpDown = true;
			Place(reminderTab, repeatGroup, "Repeat on", 8, 136, 534, 48);
			CheckBox[] days = new CheckBox[] {mondayBox, tuesdayBox, wednesdayBox, thursdayBox, fridayBox, saturdayBox, sundayBox, allDaysBox};
			string[] dayNames = new string[] {"Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun", "All"};
			for (int day = 0; day < days.Length; day++) {
				Place(repeatGroup, days[day], dayNames[day], 10 + day * 64, 18, 60, 22);
			}
			allDaysBox.CheckedChanged += new EventHandler(selectAllClick);
			Place(reminderTab, soundGroup, "Sound", 8, 190, 534, 80);
			Place(soundGroup, silentRadio, "Silent", 10, 18, 90, 22);
			Place(soundGroup, standardSoundRadio, "Standard:", 10, 46, 110, 22);
			Place(soundGroup, standardSoundBox, "", 122, 46, 95, 21);
			standardSoundBox.DropDownStyle = ComboBoxStyle.DropDownList;
			standardSoundBox.Items.AddRange(new object[] {"Ring", "Beep", "Tango"});
			Place(soundGroup, fileSoundRadio, "File:", 225, 46, 70, 22);
			Place(soundGroup, soundFileText, "", 297, 46, 190, 20);
			Place(soundGroup, browseButton, "...", 492, 45, 32, 23);
			browseButton.Click += new EventHandler(browseClick);
			standardSoundRadio.CheckedChanged += new EventHandler(radioCheckedChanged);
			fileSoundRadio.CheckedChanged += new EventHandler(radioCheckedChanged);
			silentRadio.CheckedChanged += new EventHandler(radioCheckedChanged);
			Place(reminderTab, addButton, "Add", 8, 280, 80, 25);
			addButton.Click += new EventHandler(addClick);
			Place(reminderTab, remindersButton, "Reminders...", 94, 280, 100, 25);
			remindersButton.Click += new EventHandler(addTask);
			Place(reminderTab, closeButton, "Close", 376, 280, 80, 25);
			closeButton.Click += new EventHandler(closeClick);
			Place(reminderTab, helpButton, "Help", 462, 280, 80, 25);
			helpButton.Click += new EventHandler(help_Click);
			Place(reminderTab, calculatorErrorCaption, "Reminder", 8, 310, 10, 10);
			Place(reminderTab, calculatorErrorText, "The calculator could not be started.", 20, 310, 10, 10);
			calculatorErrorCaption.Visible = calculatorErrorText.Visible = false;

			// holidays
			Place(holidaysTab, holidaysGroup, "", 8, 6, 400, 240);
			Place(holidaysGroup, holidaysGrid, "", 8, 18, 384, 214);
			holidaysTableStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
				holidayMonthColumn = Column("Month", "Month"), holidayDayColumn = Column("Day", "Day"), holidayEventColumn = Column("Event", "Message")});
			Grid(holidaysGrid, holidaysTableStyle, holidayGridMenu, holidayAddMenu, holidayEditMenu, holidayDeleteMenu);
			Item(holidayAddMenu, "Add", new EventHandler(holidayAdd_Click));
			Item(holidayEditMenu, "Edit", new EventHandler(holidayEdit_Click));
			Item(holidayDeleteMenu, "Delete", new EventHandler(holidayDelete_Click));
			Place(holidaysTab, todayLink, "Today", 420, 14, 120, 18);
			Place(holidaysTab, thisMonthLink, "This month", 420, 36, 120, 18);
			Place(holidaysTab, allHolidaysLink, "All", 420, 58, 120, 18);
			Place(holidaysTab, holidaysHelpLink, "Help", 420, 80, 120, 18);
			todayLink.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayToday_Click);
			thisMonthLink.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayClick2);
			allHolidaysLink.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayClickAll);
			holidaysHelpLink.LinkClicked += new LinkLabelLinkClickedEventHandler(holidayRefresh_Click);
			// holidays are added, edited and deleted from the grid's menu (holidayAddMenu, holidayEditMenu, holidayDeleteMenu) and by a
			// double-click, which the registration state turns on and off
			Place(holidaysTab, holidayAlertGroup, "Holiday alert", 8, 250, 534, 80);
			Place(holidayAlertGroup, holidayAlertOn, "On", 10, 18, 50, 22);
			Place(holidayAlertGroup, holidayAlertOff, "Off", 62, 18, 56, 22);
			holidayAlertOn.CheckedChanged += new EventHandler(hideTaskStartUp_CheckedChanged);
			Panel sound = new Panel();
			Place(holidayAlertGroup, sound, "", 120, 12, 410, 64);
			Place(sound, holidaySilentRadio, "Silent", 0, 6, 100, 22);
			Place(sound, holidayStandardRadio, "Standard:", 0, 34, 110, 22);
			Place(sound, holidaySoundBox, "", 112, 34, 80, 21);
			holidaySoundBox.DropDownStyle = ComboBoxStyle.DropDownList;
			holidaySoundBox.Items.AddRange(new object[] {"Ring", "Beep", "Tango"});
			Place(sound, holidayFileRadio, "File:", 196, 34, 70, 22);
			Place(sound, holidaySoundFileText, "", 268, 34, 100, 20);
			Place(sound, holidayBrowseButton, "...", 372, 33, 32, 23);
			holidayBrowseButton.Click += new EventHandler(hideTaskBrowse_Click);
			holidayStandardRadio.CheckedChanged += new EventHandler(hideTask_CheckedChanged);
			holidayFileRadio.CheckedChanged += new EventHandler(hideTask_CheckedChanged);
			holidaySilentRadio.CheckedChanged += new EventHandler(hideTask_CheckedChanged);
			holidaySoundBox.SelectedIndexChanged += new EventHandler(hideTask_CheckedChanged);

			// my dates
			Place(myDatesTab, myDatesGroup, "", 8, 6, 400, 280);
			Place(myDatesGroup, myDatesGrid, "", 8, 18, 384, 254);
			myDatesTableStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
				myDateNumberColumn = Column("No", "Number"), myDateDateColumn = Column("Date", "Date"), myDateNotifyColumn = Column("Days", "Notify"), myDateEventColumn = Column("Event", "Event")});
			Grid(myDatesGrid, myDatesTableStyle, myDateGridMenu, myDateAddMenu, myDateEditMenu, myDateDeleteMenu);
			myDatesGrid.DoubleClick += new EventHandler(editDate_Click);
			Item(myDateAddMenu, "Add", new EventHandler(addDate_Click));
			Item(myDateEditMenu, "Edit", new EventHandler(editDate_Click));
			Item(myDateDeleteMenu, "Delete", new EventHandler(deleteDate_Click));
			Place(myDatesTab, myDateButtonsGroup, "", 416, 6, 126, 160);
			Place(myDateButtonsGroup, addDateButton, "Add", 18, 20, 90, 25);
			Place(myDateButtonsGroup, editDateButton, "Edit", 18, 52, 90, 25);
			Place(myDateButtonsGroup, deleteDateButton, "Delete", 18, 84, 90, 25);
			Place(myDateButtonsGroup, datesHelpButton, "Help", 18, 124, 90, 25);
			addDateButton.Click += new EventHandler(addDateButton_Click);
			editDateButton.Click += new EventHandler(editDate_Click);
			deleteDateButton.Click += new EventHandler(deleteDate_Click);
			datesHelpButton.Click += new EventHandler(datesHelp_Click);
			Place(myDatesTab, myDatesNoteLabel, "A date is told the set number of days before it comes.", 8, 294, 534, 18);

			// phones
			Place(phonesTab, phonesGrid, "", 8, 8, 400, 220);
			phonesTableStyle.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
				phoneNameColumn = Column("Name", "Name"), phoneLastNameColumn = Column("Last name", "LastName"), phoneOfficePhoneColumn = Column("Office phone", "OfficePhone")});
			Grid(phonesGrid, phonesTableStyle, phoneGridMenu, phoneAddMenu, phoneEditMenu, phoneDeleteMenu);
			Item(phoneAddMenu, "Add", new EventHandler(phoneAdd_Click));
			Item(phoneEditMenu, "Edit", new EventHandler(phoneEdit_Click));
			Item(phoneDeleteMenu, "Delete", new EventHandler(phoneDelete_Click));
			phonesGrid.DoubleClick += new EventHandler(phoneEdit_Click);
			phonesGrid.CurrentCellChanged += new EventHandler(phoneSelected);
			Place(phonesTab, addPhoneButton, "Add", 420, 8, 90, 25);
			Place(phonesTab, deletePhoneButton, "Delete", 420, 40, 90, 25);
			addPhoneButton.Click += new EventHandler(phoneAdd_Click);
			deletePhoneButton.Click += new EventHandler(phoneDelete_Click);
			Place(phonesTab, phoneDetailsGroup, "Details", 8, 234, 534, 80);
			Label[] details = new Label[] {phoneNameLabel, phoneNameValue, phoneLastNameLabel, phoneLastNameValue, phoneOfficePhoneLabel, phoneOfficePhoneValue};
			string[] captions = new string[] {"Name:", "Last name:", "Office phone:"};
			for (int line = 0; line < details.Length; line += 2) {
				Place(phoneDetailsGroup, details[line], captions[line / 2], 10, 18 + line * 10, 85, 18);
				Place(phoneDetailsGroup, details[line + 1], "", 97, 18 + line * 10, 430, 18);
			}

			// world time
			Place(worldTimeTab, citiesGroup, "Cities", 8, 6, 534, 250);
			Label[] cities = new Label[] {city1Label, city2Label, city3Label, city4Label};
			ComboBox[] boxes = new ComboBox[] {city1Box, city2Box, city3Box, city4Box};
			ClockFace[] clocks = new ClockFace[] {city1Clock, city2Clock, city3Clock, city4Clock};
			for (int city = 0; city < 4; city++) {
				Place(citiesGroup, cities[city], "City " + (city + 1), 10 + city * 130, 20, 120, 18);
				Place(citiesGroup, boxes[city], "", 10 + city * 130, 40, 120, 21);
				boxes[city].DropDownStyle = ComboBoxStyle.DropDownList;
				// each box keeps its own place in the shared city list
				boxes[city].BindingContext = new BindingContext();
				boxes[city].SelectedIndexChanged += new EventHandler(wtCity1_SelectedIndexChanged);
				Place(citiesGroup, clocks[city], "", 10 + city * 130, 70, 120, 120);
			}
			Place(citiesGroup, utcLabel, "UTC:", 10, 205, 40, 18);
			Place(citiesGroup, utcTimeLabel, "", 52, 205, 120, 18);
			Place(worldTimeTab, transparentBox, "Transparent", 8, 264, 140, 22);
			transparentBox.CheckedChanged += new EventHandler(wtBack_CheckedChanged);
			Place(worldTimeTab, citiesButton, "Cities...", 376, 264, 80, 25);
			Place(worldTimeTab, worldTimeHelpButton, "Help", 462, 264, 80, 25);
			citiesButton.Click += new EventHandler(wtAdd_Click);
			worldTimeHelpButton.Click += new EventHandler(wtRefresh_Click);

			// hidden files
			Place(hiddenFilesTab, hiddenFilesLabel, "Hidden files:", 8, 8, 200, 18);
			Place(hiddenFilesTab, hiddenFilesList, "", 8, 28, 534, 250);
			Place(hiddenFilesTab, hiddenFilesNoteLabel, "These files and folders are kept hidden.", 8, 284, 534, 18);
			hiddenFolderDialog.Description = "Folder to hide";

			// form
			ClientSize = new Size(560, 392);
			Controls.Add(tabControl);
			Menu = mainMenu;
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
			foreach (DataGrid grid in new DataGrid[] {holidaysGrid, myDatesGrid, phonesGrid}) {
				grid.CreateControl();
				IntPtr window = grid.Handle;
			}
			clearTask();
			refreshColor(this, EventArgs.Empty);
		}

		// ---------------------------------------------------------------------
		private void loadPhonesList() {
			Lists.Initialize(phonesGrid, Properties.ColorOddRow, Properties.ColorEvenRow);
			refreshPhones(Phones.Manager, null);
			Phones.Manager.ChangedEvent += new WindowHelper.Handler(refreshPhones);
		}

		private static Type emptyPhone;

		private void refreshPhones(object by, object on) {
			if (emptyPhone == null) {
				emptyPhone = Lists.CreateEmptyType(typeof(Contact));
			}
			Lists.SetDataSource(phonesGrid, Phones.Manager.List, Activator.CreateInstance(emptyPhone));
			phoneSelected(phonesGrid, EventArgs.Empty);
		}

		private void phoneSelected(object by, EventArgs on) {
			Contact phone = Lists.GetCurrent(phonesGrid, null) as Contact;
			phoneNameValue.Text = phone == null ? "" : phone.Name;
			phoneLastNameValue.Text = phone == null ? "" : phone.LastName;
			phoneOfficePhoneValue.Text = phone == null ? "" : phone.OfficePhone;
		}

		private void phoneAdd_Click(object by, EventArgs on) {
			new PhoneDialog(this, null).ShowDialog(this);
		}

		private void phoneEdit_Click(object by, EventArgs on) {
			Contact phone = Lists.GetCurrent(phonesGrid, null) as Contact;
			if (phone != null) {
				new PhoneDialog(this, phone).ShowDialog(this);
			}
		}

		private void phoneDelete_Click(object by, EventArgs on) {
			Contact phone = Lists.GetCurrent(phonesGrid, null) as Contact;
			if (phone != null) {
				Phones.Manager.List.Remove(phone);
				Phones.Manager.Save();
			}
		}

		private void loadHiddenFiles() {
			global::Clock.Productivity.TaskLists hidden = (global::Clock.Productivity.TaskLists)global::Clock.Productivity.XmlObjectIO.ReadObject(
				System.IO.Path.Combine(System.IO.Path.GetDirectoryName(global::Manager.Program.SettingsPath), "hiddenfiles.xml"), typeof(global::Clock.Productivity.TaskLists));
			hiddenFilesList.Items.Clear();
			if (hidden != null && hidden.Filenames != null) {
				hiddenFilesList.Items.AddRange(hidden.Filenames.ToArray());
			}
		}
	}
}
