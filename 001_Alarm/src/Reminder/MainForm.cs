/*
 * Builds the program's main window and controls which editing features are enabled. The
 * constructor applies the stored language before it creates the controls. When the form is shown,
 * it hides itself and asks for a password if one is stored, then loads the holiday, date, phone,
 * world-time and hidden-file lists. After that it subscribes @as to change events from
 * TaskManager.Manager.TaskList and PhoneList.Manager and starts the timers and tray icon. @as
 * enables the weekday boxes and add/edit menus. When the static checks on @bool.@bool fail, @as
 * hands off to @base, which disables them and allows adding only while a list has fewer than two
 * entries.
 */
using System;
using System.Windows.Forms;

namespace Reminder
{

	public partial class MainForm : Form, global::@bool.@as, global::@bool.ILanguageWindow, IReminderForm
	{
		private System.ComponentModel.IContainer components;
		private MenuItem helpMenu;
		private TabPage reminderTab;
		private TabPage holidaysTab;
		private TabPage hiddenFilesTab;
		private GroupBox repeatGroup;
		private Label messageLabel;
		private Label dateLabel;
		private Label timeLabel;
		private Button helpButton;
		private CheckBox mondayBox;
		private RichTextBox messageText;
		private DateTimePicker nowPicker;
		private CheckBox tuesdayBox;
		private CheckBox wednesdayBox;
		private CheckBox thursdayBox;
		private CheckBox fridayBox;
		private CheckBox sundayBox;
		private RadioButton standardSoundRadio;
		private RadioButton silentRadio;
		private Button addButton;
		private Button closeButton;
		private Button remindersButton;
		private NotifyIcon notifyIcon;
		private ContextMenu trayMenu;
		private MainMenu mainMenu;
		private MenuItem managerMenu;
		private MenuItem toolsMenu;
		private MenuItem settingMenu;
		private MenuItem languageMenu;
		private MenuItem englishMenu;
		private MenuItem germanMenu;
		private MenuItem frenchMenu;
		private MenuItem spanishMenu;
		private MenuItem russianMenu;
		private MenuItem helpMenuMain;
		private MenuItem homePageMenu;
		private MenuItem aboutMenu;
		private RadioButton fileSoundRadio;
		private ComboBox standardSoundBox;
		private TextBox soundFileText;
		private Button browseButton;
		private CheckBox saturdayBox;
		private OpenFileDialog soundFileDialog;
		private TabControl tabControl;
		private GroupBox holidayAlertGroup;
		private DataGrid holidaysGrid;
		private GroupBox holidaysGroup;
		private RadioButton holidayAlertOff;
		private RadioButton holidayAlertOn;
		private DataGridTableStyle holidaysTableStyle;
		private RadioButton holidayStandardRadio;
		private RadioButton holidayFileRadio;
		private RadioButton holidaySilentRadio;
		private ComboBox holidaySoundBox;
		private TextBox holidaySoundFileText;
		private Button holidayBrowseButton;
		private Timer loadTimer;
		private Timer clockTimer;
		private DataGridTextBoxColumn holidayMonthColumn;
		private DataGridTextBoxColumn holidayDayColumn;
		private DataGridTextBoxColumn holidayEventColumn;
		private TabPage myDatesTab;
		private GroupBox myDateButtonsGroup;
		private GroupBox soundGroup;
		private Label myDatesNoteLabel;
		private Button editDateButton;
		private Button deleteDateButton;
		private Button addDateButton;
		private DataGrid myDatesGrid;
		private ComboBox city4Box;
		private ComboBox city3Box;
		private ComboBox city2Box;
		private ComboBox city1Box;
		private ClockFace city2Clock;
		private ClockFace city1Clock;
		private Label utcTimeLabel;
		private ClockFace city3Clock;
		private DataGridTableStyle myDatesTableStyle;
		private DataGridTextBoxColumn myDateNumberColumn;
		private DataGridTextBoxColumn myDateDateColumn;
		private DataGridTextBoxColumn myDateEventColumn;
		private DataGridTextBoxColumn myDateNotifyColumn;
		private GroupBox myDatesGroup;
		private MenuItem remindersMenu;
		private MenuItem exitMenu;
		private TrayMenuItem exitMenuTray;
		private TrayMenuItem reminderMenuTray;
		private TrayMenuItem managerMenuTray;
		private TrayMenuItem holidayMenuTray;
		private TrayMenuItem myDateMenuTray;
		private TrayMenuItem worldTimeMenuTray;
		private TrayMenuItem hideFileMenuTray;
		private TrayMenuItem traySeparator;
		private TabPage phonesTab;
		private ListBox hiddenFilesList;
		private Button jy;
		private Button jz;
		private Button ka;
		private Button citiesButton;
		private Button worldTimeHelpButton;
		private WebLink todayLink;
		private WebLink thisMonthLink;
		private WebLink allHolidaysLink;
		private GroupBox citiesGroup;
		private Label city1Label;
		private Label city2Label;
		private Label city3Label;
		private Label city4Label;
		private ImageList tabImages;
		private WebLink holidaysHelpLink;
		private Button datesHelpButton;
		private ClockFace city4Clock;
		private TabPage worldTimeTab;
		private ContextMenu holidayGridMenu;
		private MenuItem holidayAddMenu;
		private MenuItem holidayEditMenu;
		private MenuItem holidayDeleteMenu;
		private global::Manager.Abstract.Task.Base currentTask;
		private ContextMenu myDateGridMenu;
		private MenuItem myDateAddMenu;
		private MenuItem myDateEditMenu;
		private MenuItem myDateDeleteMenu;
		private GroupBox phoneDetailsGroup;
		private Label phoneNameLabel;
		private Label phoneNameValue;
		private Label phoneLastNameLabel;
		private Label phoneLastNameValue;
		private Label phoneOfficePhoneLabel;
		private Label phoneOfficePhoneValue;
		private Label lg;
		private Label lh;
		private Label li;
		private Label lj;
		private Label lk;
		private Label ll;
		private Button deletePhoneButton;
		private Button addPhoneButton;
		private DataGrid phonesGrid;
		private DataGridTableStyle phonesTableStyle;
		private DataGridTextBoxColumn phoneLastNameColumn;
		private DataGridTextBoxColumn phoneOfficePhoneColumn;
		private DataGridTextBoxColumn phoneNameColumn;
		private DateTimePicker timePicker;
		private DateTimePicker datePicker;
		private global::Manager.Abstract.HolidayList holidayInterval;
		private Label nowLabel;
		private Label utcLabel;
		private Label hiddenFilesLabel;
		private Label hiddenFilesNoteLabel;
		private TrayMenuItem phoneMenuTray;
		private ContextMenu phoneGridMenu;
		private MenuItem phoneAddMenu;
		private MenuItem phoneEditMenu;
		private MenuItem phoneDeleteMenu;
		private MenuItem sendIdeaMenu;
		private MenuItem reportBugMenu;
		private MenuItem galvadorHomeMenu;
		private MenuItem registrationMenu;
		private MenuItem managerSeparator;
		private MenuItem toolsSeparator;
		private MenuItem calculatorMenu;
		private Label calculatorErrorCaption;
		private Label calculatorErrorText;
		private MenuItem dateTimePropertiesMenu;
		private FolderBrowserDialog hiddenFolderDialog;
		private MenuItem myDatesWindowMenu;
		private CheckBox allDaysBox;
		private CheckBox transparentBox;
		private MenuItem stayOnTopMenu;
		private readonly int[] holidayColumnWidths = new int[] {65, 25};
		private readonly int[] myDateColumnWidths = new int[] {18, 77, 35};
		private readonly int[] gc = new int[] {106, 106};
		private bool autoStart = false;
		private TrayMenuItem topMostMenuTray;

		public MainForm()
		{
			// This runs before InitializeComponent, so the language is already set when the
			// controls are created.
			LanguageManager.Manager.CurrentLanguage = global::Manager.Client.FolderSettings.CurrentLanguage;
			this.InitializeComponent();
			WindowHelper.PrepareForm(this);
			this.initializeState();
		}

		public void @as(object by, object on)
		{
			// When aaw returns true and @as returns false, @base applies the restricted setup and
			// nothing below runs.
			if (global::@bool.@bool.aaw() && !global::@bool.@bool.@as()) {
				this.@base(this, null);
				return;
			}
			mondayBox.Enabled = true;
			tuesdayBox.Enabled = true;
			wednesdayBox.Enabled = true;
			thursdayBox.Enabled = true;
			fridayBox.Enabled = true;
			saturdayBox.Enabled = true;
			sundayBox.Enabled = true;
			addDateButton.Enabled = true;
			// The myDateAddMenu menu item always copies addDateButton, so button and menu never disagree.
			myDateAddMenu.Enabled = addDateButton.Enabled;
			holidayAddMenu.Enabled = true;
			holidayEditMenu.Enabled = true;
			holidayDeleteMenu.Enabled = true;
			// The handler is removed and then added. Since this method runs on every change event,
			// the grid always keeps exactly one handler. Without the removal, a single
			// double-click would call holidayEdit_Click once for each earlier call.
			holidaysGrid.DoubleClick -= new EventHandler(holidayEdit_Click);
			holidaysGrid.DoubleClick += new EventHandler(holidayEdit_Click);
			phoneAddMenu.Enabled = true;
			// This is the reverse of the phone pair in @base. Here the menu is set first and the
			// button copies it.
			addPhoneButton.Enabled = phoneAddMenu.Enabled;
			transparentBox.Enabled = true;
		}
		public void @base(object by, object on)
		{
			mondayBox.Enabled = false;
			tuesdayBox.Enabled = false;
			wednesdayBox.Enabled = false;
			thursdayBox.Enabled = false;
			fridayBox.Enabled = false;
			saturdayBox.Enabled = false;
			sundayBox.Enabled = false;
			// The count comes from the shared TaskManager.Manager instance, so entries added
			// anywhere in the program count toward the limit.
			addDateButton.Enabled = global::Manager.TaskManager.Manager.TaskList.MyDateTasks.Count < 2;
			myDateAddMenu.Enabled = addDateButton.Enabled;
			holidayAddMenu.Enabled = false;
			holidayEditMenu.Enabled = false;
			holidayDeleteMenu.Enabled = false;
			// The handler is removed and not re-added, so double-clicking the holidays grid does
			// nothing in this state. Removing a handler that was never attached has no effect, so
			// repeated calls are harmless.
			holidaysGrid.DoubleClick -= new EventHandler(holidayEdit_Click);
			// The same limit of fewer than two items holds for the second list, and addPhoneButton always
			// mirrors phoneAddMenu.
			phoneAddMenu.Enabled = PhoneList.Manager.List.Count < 2;
			addPhoneButton.Enabled = phoneAddMenu.Enabled;
			transparentBox.Enabled = false;
		}

		/// <summary>
		/// The form hides first, so the main window stays hidden while the password dialog is open
		/// and when the program exits after a failed check.
		/// </summary>
		private void form_Shown(object by, EventArgs on)
		{
			this.Hide();
			// An empty stored hash skips the dialog through short-circuit evaluation. Any dialog
			// result other than OK, including cancel, leads to Application.Exit.
			if (global::Manager.Client.FolderSettings.UserPasswordHash == "" || new global::@as.PasswordDialog().ShowDialog(this) == DialogResult.OK) {
				// The lists are loaded before the change handlers are attached below. Changes made
				// while loading therefore cannot trigger @as.
				this.initHolidays();
				this.loadDatesList();
				this.loadPhonesList();
				this.loadWorldTimeList();
				this.loadHiddenFiles();
				((global::Manager.Class.State)global::Manager.TaskManager.Manager.TaskList).ChangedEvent += new EventHandler(this.@as);
				PhoneList.Manager.ChangedEvent += new WindowHelper.Handler(this.@as);
				// The clock timer, tray icon and load timer start only after a successful password
				// check and after all lists are loaded.
				clockTimer.Enabled = true;
				notifyIcon.Visible = true;
				loadTimer.Enabled = true;
			} else {
				Application.Exit();
			}
		}

		/// <summary>
		/// Write-only; the value is stored in autoStart and only kept here.
		/// </summary>
		public bool AutoStart {
			set { autoStart = value; }
		}

		/// <summary>
		/// The by argument is the disposing flag. It is true for an explicit Dispose call and false
		/// when the finalizer runs.
		/// </summary>
		protected override void Dispose(bool by)
		{
			// Components in components are disposed only on an explicit Dispose call, not from a
			// finalizer.
			if (by && components != null) {
				components.Dispose();
			}
			// The base form is disposed in every case, whether or not the components container
			// exists.
			base.Dispose(by);
		}
	}
}
