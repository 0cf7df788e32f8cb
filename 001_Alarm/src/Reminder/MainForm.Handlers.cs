/*
 * Event handlers of the main reminder window, which keep its controls in step with the tasks held
 * by TaskManager. The reminder editor works in both directions: the show overloads fill the
 * controls from a task, its sound and its date, and showFromForm, showSound, showDtate and
 * showDaysOfWeek read them back. editeReminter commits or releases the task held in currentTask
 * depending on its state, and clearTask calls it before emptying the editor. Minimizing is turned
 * into hiding, the tray icon and menu reopen the window on a chosen tab, and each timer tick feeds
 * the four world clocks and TaskManager from one timestamp. The holiday and my-dates grids reload
 * from TaskManager's task list on its ChangedEvent, with holidayInterval remembering which holiday
 * range is shown, while the world-time boxes and several switches write straight into the
 * settings.
 */
namespace Reminder {
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Globalization;

	using Win32                    = WindowHelper;
	using Properties               = global::Manager.Client.FolderSettings;
	using License                  = global::@bool.@bool;
	using Lists                    = global::Manager.UI.GridHelper;
	using TaskManager              = global::Manager.TaskManager;
	using TimeManager              = global::Clock.Productivity.dorvadex.language.manager;
	using TCWorldTime              = global::Manager.Abstract.TimeZone.CitiTimeZone;
	using Task                     = global::Manager.Abstract.Task.Base;
	using ReminderTask             = global::Manager.Abstract.Task.Date.DaysOfWeek;
	using TaskState                = global::Manager.Abstract.Task.TaskState;
	using Reminder                 = global::Manager.Misc.Alarm;
	using SoundReminder            = global::Clock.Productivity.General.StandartSound;
	using MessageSoundReminder     = global::Clock.Productivity.General.SelectSound;
	using SilentReminder           = global::Manager.Misc.Simple;
	using IReminderDate            = global::Manager.Abstract.Task.DateBase;
	using ReminderDate             = global::Manager.Abstract.Task.Date.DateSet;
	using MoreReminderDate         = global::Manager.Abstract.Task.Date.Weekly;
	using DayOfWeekEnum            = global::Manager.Abstract.DaysOfWeek;
	using HolidayInterval          = global::Manager.Abstract.HolidayList;
	using Holiday                  = global::Manager.Abstract.Task.Date.Holiday;
	using HolidayWrapper           = global::Clock.Productivity.General.DayTaskView;
	using MyDate                   = global::Manager.Abstract.Task.MyDateTime;
	using MyDatesWrapper           = global::Clock.Productivity.General.NotifyTaskView;
	using TrialLimitForm           = global::@as.@catch;
	using RegistrationReminderForm = global::@as.@case;
	using RegistrationForm         = global::@as.@class;
	using LicenseInfoForm          = global::@as.@char;
	using AboutForm                = global::@as.AboutForm;

	// ---------------------------------------------------------------------
	/// <summary> Main reminder form. </summary>
	public partial class MainForm : Form, global::@bool.@as, global::@bool.ILanguageWindow, IReminderForm {

		/// <summary>
		/// Stores LanguageManager's current language in the settings, hands the form to
		/// Globalization.Relabel and updates the language menu check marks. It then sets every grid
		/// column header and every menu item text by lookup, each keyed by the control's field name
		/// and passed the control's current text.
		/// </summary>
		public void ChangeLanguage(object by, object on) {
			Properties.CurrentLanguage = LanguageManager.Manager.CurrentLanguage;
			Globalization.Relabel(this);
			refreshLanguageMenu();
			// A new DateTimeFormatInfo is culture-independent, so both group titles show the
			// invariant month name whichever language is chosen. Month runs from 1 to 12 and the
			// array is zero-based, so March (3) reads MonthNames[2].
			holidaysGroup.Text = new DateTimeFormatInfo().MonthNames[DateTime.Now.Month - 1];
			myDatesGroup.Text = new DateTimeFormatInfo().MonthNames[DateTime.Now.Month - 1];
			//
			holidayDayColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "holidayDayColumn",   holidayDayColumn.HeaderText);
			holidayMonthColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "holidayMonthColumn", holidayMonthColumn.HeaderText);
			holidayEventColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "holidayEventColumn", holidayEventColumn.HeaderText);
			//
			myDateDateColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "myDateDateColumn",     myDateDateColumn.HeaderText);
			myDateEventColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "myDateEventColumn",    myDateEventColumn.HeaderText);
			myDateNumberColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "myDateNumberColumn",   myDateNumberColumn.HeaderText);
			myDateNotifyColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "myDateNotifyColumn",   myDateNotifyColumn.HeaderText);
			// Mono's DataGrid repaints a changed header text only with the whole list.
			myDatesGrid.Invalidate();
			//
			phoneNameColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "phoneNameColumn",          phoneNameColumn.HeaderText);
			phoneLastNameColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "phoneLastNameColumn",      phoneLastNameColumn.HeaderText);
			phoneOfficePhoneColumn.HeaderText = LanguageManager.Manager.GetColumnText(this, "phoneOfficePhoneColumn",   phoneOfficePhoneColumn.HeaderText);
			// ============================================
			managerMenu.Text = LanguageManager.Manager.GetText(this, "managerMenu", managerMenu.Text);
			toolsMenu.Text = LanguageManager.Manager.GetText(this, "toolsMenu", toolsMenu.Text);
			calculatorMenu.Text = LanguageManager.Manager.GetText(this, "calculatorMenu", calculatorMenu.Text);
			dateTimePropertiesMenu.Text = LanguageManager.Manager.GetText(this, "dateTimePropertiesMenu", dateTimePropertiesMenu.Text);
			helpMenuMain.Text = LanguageManager.Manager.GetText(this, "helpMenuMain", helpMenuMain.Text);
			settingMenu.Text = LanguageManager.Manager.GetText(this, "settingMenu", settingMenu.Text);
			languageMenu.Text = LanguageManager.Manager.GetText(this, "languageMenu", languageMenu.Text);
			englishMenu.Text = LanguageManager.Manager.GetText(this, "englishMenu", englishMenu.Text);
			germanMenu.Text = LanguageManager.Manager.GetText(this, "germanMenu", germanMenu.Text);
			frenchMenu.Text = LanguageManager.Manager.GetText(this, "frenchMenu", frenchMenu.Text);
			spanishMenu.Text = LanguageManager.Manager.GetText(this, "spanishMenu", spanishMenu.Text);
			russianMenu.Text = LanguageManager.Manager.GetText(this, "russianMenu", russianMenu.Text);
			helpMenu.Text = LanguageManager.Manager.GetText(this, "helpMenu", helpMenu.Text);
			homePageMenu.Text = LanguageManager.Manager.GetText(this, "homePageMenu", homePageMenu.Text);
			sendIdeaMenu.Text = LanguageManager.Manager.GetText(this, "sendIdeaMenu", sendIdeaMenu.Text);
			reportBugMenu.Text = LanguageManager.Manager.GetText(this, "reportBugMenu", reportBugMenu.Text);
			galvadorHomeMenu.Text = LanguageManager.Manager.GetText(this, "galvadorHomeMenu", galvadorHomeMenu.Text);
			registrationMenu.Text = LanguageManager.Manager.GetText(this, "registrationMenu", registrationMenu.Text);
			aboutMenu.Text = LanguageManager.Manager.GetText(this, "aboutMenu", aboutMenu.Text);

			// =======================
			topMostMenuTray.Text = LanguageManager.Manager.GetText(this, "topMostMenuTray", topMostMenuTray.Text);
			managerMenuTray.Text = LanguageManager.Manager.GetText(this, "managerMenuTray", managerMenuTray.Text);
			reminderMenuTray.Text = LanguageManager.Manager.GetText(this, "reminderMenuTray", reminderMenuTray.Text);
			holidayMenuTray.Text = LanguageManager.Manager.GetText(this, "holidayMenuTray", holidayMenuTray.Text);
			myDateMenuTray.Text = LanguageManager.Manager.GetText(this, "myDateMenuTray", myDateMenuTray.Text);
			phoneMenuTray.Text = LanguageManager.Manager.GetText(this, "phoneMenuTray", phoneMenuTray.Text);
			worldTimeMenuTray.Text = LanguageManager.Manager.GetText(this, "worldTimeMenuTray", worldTimeMenuTray.Text);
			hideFileMenuTray.Text = LanguageManager.Manager.GetText(this, "hideFileMenuTray", hideFileMenuTray.Text);
			exitMenuTray.Text = LanguageManager.Manager.GetText(this, "exitMenuTray", exitMenuTray.Text);
			//
			holidayAddMenu.Text = LanguageManager.Manager.GetText(this, "holidayAddMenu", holidayAddMenu.Text);
			holidayEditMenu.Text = LanguageManager.Manager.GetText(this, "holidayEditMenu", holidayEditMenu.Text);
			holidayDeleteMenu.Text = LanguageManager.Manager.GetText(this, "holidayDeleteMenu", holidayDeleteMenu.Text);
			//
			myDateAddMenu.Text = LanguageManager.Manager.GetText(this, "myDateAddMenu", myDateAddMenu.Text);
			myDateEditMenu.Text = LanguageManager.Manager.GetText(this, "myDateEditMenu", myDateEditMenu.Text);
			myDateDeleteMenu.Text = LanguageManager.Manager.GetText(this, "myDateDeleteMenu", myDateDeleteMenu.Text);
			//
			phoneAddMenu.Text = LanguageManager.Manager.GetText(this, "phoneAddMenu", phoneAddMenu.Text);
			phoneEditMenu.Text = LanguageManager.Manager.GetText(this, "phoneEditMenu", phoneEditMenu.Text);
			phoneDeleteMenu.Text = LanguageManager.Manager.GetText(this, "phoneDeleteMenu", phoneDeleteMenu.Text);
		}

		/// <summary>
		/// Each check mark is true only when CurrentLanguage equals the code that the matching
		/// *_Click handler below assigns ("es", "ru", "de" or "fr"), so the menu stays in step with
		/// those handlers.
		/// </summary>
		private void refreshLanguageMenu() {
			englishMenu.Checked = LanguageManager.Manager.CurrentLanguage == "" || LanguageManager.Manager.CurrentLanguage == "";
			spanishMenu.Checked = LanguageManager.Manager.CurrentLanguage == "es" ;
			russianMenu.Checked = LanguageManager.Manager.CurrentLanguage == "ru" ;
			germanMenu.Checked = LanguageManager.Manager.CurrentLanguage == "de" ;
			frenchMenu.Checked = LanguageManager.Manager.CurrentLanguage == "fr" ;
		}

		// ---------------------------------------------------------------------
		private void clearTask() {
			editeReminter(false);

			messageText.Text                  = "";
			// Both pickers start at the current moment, so a fresh reminder defaults to now.
			timePicker.Value = DateTime.Now.AddMilliseconds(1);
			datePicker.Value = timePicker.Value;
			clearReminder();
			clearDaysOfWeak();
		}

		/// <summary>
		/// Unchecks every weekday box and the select-all box. This yields a mask of 0 in
		/// showDaysOfWeek, so showDtate then builds a one-off date.
		/// </summary>
		private void clearDaysOfWeak() {
			mondayBox.Checked = false;
			tuesdayBox.Checked = false;
			wednesdayBox.Checked = false;
			thursdayBox.Checked = false;
			fridayBox.Checked = false;
			saturdayBox.Checked = false;
			sundayBox.Checked = false;

			allDaysBox.Checked = false;
		}

		/// <summary>
		/// The default sound choice is silent. The standard-sound list goes back to its first
		/// entry, which showSound maps to SoundType value 1.
		/// </summary>
		private void clearReminder() {
			standardSoundRadio.Checked      = false;
			fileSoundRadio.Checked      = false;
			silentRadio.Checked      = true;
			standardSoundBox.SelectedIndex = 0;
			soundFileText.Text         = "";
		}

		/// <summary>
		/// Loads a task into the editor; its message, sound and date go through the overloads
		/// below.
		/// </summary>
		private void show(Task task) {
			// clearTask releases any previously shown task before currentTask is set to the new one.
			clearTask();
			currentTask = task;

			messageText.Text = task.Message;
			show(task.Sound);
			show(task.Date);
		}

		/// <summary>
		/// Checks the radio button of the sound's concrete type. The type value is one-based and
		/// the list index zero-based, so SoundType 3 selects index 2. A sound matching none of the
		/// three types keeps the silent default set by clearReminder.
		/// </summary>
		private void show(Reminder sound) {
			clearReminder();

			if(sound is SoundReminder) {
				standardSoundRadio.Checked   = true;
				standardSoundBox.SelectedIndex = (int)((SoundReminder)sound).Type - 1;
			}
			if(sound is MessageSoundReminder) {
				fileSoundRadio.Checked = true;
				soundFileText.Text   = ((MessageSoundReminder)sound).FileName;
			}
			if(sound is SilentReminder) {
				silentRadio.Checked = true;
			}
		}

		/// <summary>
		/// Both pickers receive the same stored value; showDtate later takes only the day from
		/// datePicker and only the time of day from timePicker. Only a weekly date sets weekday
		/// boxes, so any other date leaves them cleared and stays one-off when read back.
		/// </summary>
		private void show(IReminderDate date) {
			clearDaysOfWeak();
			timePicker.Value = date.Date;
			datePicker.Value = date.Date;

			if(date is MoreReminderDate) {
				// Bit layout must stay in step with showDaysOfWeek: sundayBox is bit 1, and mondayBox, tuesdayBox, wednesdayBox,
				// thursdayBox, fridayBox, saturdayBox are bits 2, 4, 8, 16, 32, 64. For example, a mask of 34 (2 | 32)
				// checks mondayBox and fridayBox only.
				mondayBox.Checked = (2  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				tuesdayBox.Checked = (4  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				wednesdayBox.Checked = (8  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				thursdayBox.Checked = (16 & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				fridayBox.Checked = (32 & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				saturdayBox.Checked = (64 & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				sundayBox.Checked = (1  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
			}
		}

		// ---------------------------------------------------------------------
		private Task showFromForm(Task task) {
			if(task == null) {
				task = new ReminderTask(messageText.Text, showDtate(), showSound());
			} else {
				task.Message = messageText.Text;
				task.Date    = showDtate();
				task.Sound   = showSound();
			}
			return task;
		}

		// ---------------------------------------------------------------------
		private Reminder showSound() {
			Reminder result = null;
			if(standardSoundRadio.Checked) {
				result = new SoundReminder((SoundReminder.SoundType)Enum.Parse(typeof(SoundReminder.SoundType),((int)(standardSoundBox.SelectedIndex+1)).ToString()));
			}

			if(fileSoundRadio.Checked) {
				result = new MessageSoundReminder(soundFileText.Text);
			}

			if(silentRadio.Checked) {
				result = new SilentReminder();
			}

			return result;
		}

		// ---------------------------------------------------------------------
		private ReminderDate showDtate() {
			// The day comes from datePicker and the time of day from timePicker. For example, datePicker on the 7th with
			// timePicker at 14:30 gives the 7th at 14:30.
			DateTime date1   = datePicker.Value.Date + timePicker.Value.TimeOfDay;
			ReminderDate result;

			// A nonzero weekday mask makes a weekly date that keeps the mask. With no weekday
			// checked, the date is a plain one-off ReminderDate. For example, mondayBox alone
			// gives mask 2 and a weekly date.
			if(showDaysOfWeek() != 0) {
				result = new MoreReminderDate(date1, showDaysOfWeek());
			} else {
				result = new ReminderDate(date1);
			}

			return result;
		}

		// ---------------------------------------------------------------------
		private DayOfWeekEnum showDaysOfWeek() {
			return (DayOfWeekEnum)(
				(mondayBox.Checked ?  2 : 0) | 
				(tuesdayBox.Checked ?  4 : 0) | 
				(wednesdayBox.Checked ?  8 : 0) | 
				(thursdayBox.Checked ? 16 : 0) |
				(fridayBox.Checked ? 32 : 0) | 
				(saturdayBox.Checked ? 64 : 0) |
				(sundayBox.Checked ?  1 : 0));
		}


		// ---------------------------------------------------------------------
		private void selectAllClick(object by, EventArgs on ) {
			mondayBox.Checked = allDaysBox.Checked;
			tuesdayBox.Checked = allDaysBox.Checked;
			wednesdayBox.Checked = allDaysBox.Checked;
			thursdayBox.Checked = allDaysBox.Checked;
			fridayBox.Checked = allDaysBox.Checked;
			saturdayBox.Checked = allDaysBox.Checked;
			sundayBox.Checked = allDaysBox.Checked;
		}

		// ---------------------------------------------------------------------
		private void editeReminter(bool save) {
			// The form is bound to a task in currentTask, and that task's state decides what closing the
			// edit does.
			if(currentTask != null) {
				switch (currentTask.State) {
					case TaskState.Edit :
						if(save) { 
							currentTask = showFromForm(currentTask);
						}
						currentTask.State = TaskState.Active;
						break;
					case TaskState.Putoff :
						if(save) { 
							currentTask = showFromForm(currentTask);
							currentTask.State = TaskState.Active;
						} else {
							currentTask.State = TaskState.Close;
						}
						break;
					default :
						// Only Edit and Putoff are expected here; any other state is only logged,
						// and the task is still unbound below.
						System.Console.Out.WriteLine("Wrong task state : " + currentTask);
						break;
				}
			} else if(save) {
				currentTask = showFromForm(null);
				// Only the branch without a bound task adds to TaskManager's list; a saved bound
				// task is changed in place by showFromForm.
				TaskManager.Manager.TaskList.Add(currentTask);
			}

			// Unbinding here lets clearTask call this method repeatedly: after the first call
			// nothing is bound, and save false then does nothing.
			currentTask = null;
		}

		// ---------------------------------------------------------------------
		public void EditTask(object by, object on) {
			show((Task) on);
			tabControl.SelectedIndex = 0;
			Show();
			Focus();
		}

		/// <summary>
		/// A request for a new task goes through the tray-icon click. That handler first saves any
		/// unsaved text in the editor, then shows an empty reminder tab.
		/// </summary>
		public void NewTask(object by, object on) {
			notifyIcon_Click(by, System.EventArgs.Empty);
		}

		// ---------------------------------------------------------------------
		private bool checkOver() {
			if(License.aaw()) {
				if(showDtate().Date > DateTime.Now.AddDays(1)) {
					new TrialLimitForm(this).ShowDialog(this);
					return true;
				}
			}
			return false;
		}


		// ---------------------------------------------------------------------
		private void addClick(object by, EventArgs on) {
			if(messageText.Text.Length > 0) {
				if(!checkOver()) {
					editeReminter(true);
				} else {
					return;
				}
			}
			clearTask();
		}

		// ---------------------------------------------------------------------
		private void closeClick(object by, EventArgs on) {
			clearTask();
			Hide();
		}

		// ---------------------------------------------------------------------
		private void notifyIcon_Click(object by, EventArgs on) {
			if(messageText.Text.Length > 0 && !checkOver()) {
				editeReminter(true);
			}
			clearTask();
			tabControl.SelectedTab = reminderTab;
			Show();
			Focus();
		}

		// ---------------------------------------------------------------------
		private void doubleClickIcon(object by, EventArgs on) {
			Show();
			Focus();

			WindowState = FormWindowState.Normal;
		}

		// ---------------------------------------------------------------------
		private void mouseDown(object by, MouseEventArgs on) {
			if(on.Button == MouseButtons.Right) {
				// Bringing the owner window to the foreground first and posting it a message after
				// TrackPopupMenu returns follows the usual Win32 pattern that lets the popup menu
				// close when the user clicks elsewhere.
				Win32.SetForegroundWindow((uint)Handle.ToInt32());
				Win32.TrackPopupMenu((uint)trayMenu.Handle.ToInt32(), 64u, 
					Cursor.Position.X, Cursor.Position.Y, (uint)Handle.ToInt32(), 0u);
				Win32.PostMessage((uint)Handle.ToInt32(), 0u, 0, 0);
			}
		}

		// ---------------------------------------------------------------------
		private void exitClick(object by, System.EventArgs on) {
			// Exiting releases the bound task without saving before the form closes, so unsaved
			// editor content is dropped.
			editeReminter(false);

			Close();
		}

		// ---------------------------------------------------------------------
		private void formResize(object by, System.EventArgs on) { // hide
			// Backs up the WndProc intercept: if the window still ends up minimized, it is cleared
			// and hidden as Close does.
			if(WindowState == FormWindowState.Minimized) {
				closeClick(by, on);
			}
		}

		// ---------------------------------------------------------------------
		private void form_Load(object by, System.EventArgs on) {
			// Startup steps: loadTimer is switched off, the registration reminder dialog is shown
			// when License.@as() is false and the stored first start date plus the remind interval
			// has been reached, then the stored start-up tab is selected.
			loadTimer.Enabled = false;

			if(!License.@as() && Properties.FirstStartDate + Properties.RegistrationRemindAfter <= DateTime.Now) {
				new RegistrationReminderForm().ShowDialog(this);
			}
			@as(this, null);
			// A stored tab index past the last tab falls back to the first tab. For example, with
			// 6 tabs a stored 7 opens tab 0.
			tabControl.SelectedIndex = Properties.StartUpTab >= tabControl.TabCount ? 0 : Properties.StartUpTab;
			// The window opens at startup unless autoStart and the hide-at-startup setting are both true.
			if(!autoStart || !Properties.StartUpHide) { 
                doubleClickIcon(this, System.EventArgs.Empty);
			}
		}

		// ---------------------------------------------------------------------
		private void timer_Tick(object by, System.EventArgs on) {
			// Each tick writes the current time into nowPicker and hands that one value to the
			// world clocks and to TaskManager, so clocks and task checks share a timestamp.
			nowPicker.Value = System.DateTime.Now;
			wt_Change(nowPicker.Value);
			TaskManager.Manager.Tick(this, nowPicker.Value);
		}

		// ---------------------------------------------------------------------
		protected override void WndProc(ref Message by) {
			// Catches the minimize system command and hides the window through closeClick instead.
			// Returning before base.WndProc keeps Windows from minimizing it; all other messages
			// go on to the base handler.
			switch(by.Msg) {
				case 0x0112 :   // WM_SYSCOMMAND
					if (by.WParam.ToInt32() == 0xF020) {   // SC_MINIMIZE
						closeClick(this, System.EventArgs.Empty);
						return;
					}
					break;
			}
			base.WndProc (ref by);
		}

		// ---------------------------------------------------------------------		
		private void refreshColor(object by, System.EventArgs on) {
			// Applies the settings: always-on-top comes from TopMostShow and is mirrored in the
			// tray check mark, and the odd and even row colors go to the three grids.
			// toggleTopMost and settingsClick both end here.
			TopMost = Properties.TopMostShow;
			topMostMenuTray.Checked = TopMost;
			System.Console.Out.WriteLine("TopMost = " + TopMost);

			Lists.SetColors(holidaysGrid, Properties.ColorOddRow, Properties.ColorEvenRow);
			Lists.SetColors(myDatesGrid, Properties.ColorOddRow, Properties.ColorEvenRow);
			Lists.SetColors(phonesGrid, Properties.ColorOddRow, Properties.ColorEvenRow);
		}

		// ---------------------------------------------------------------------
		private void addTask(object by, System.EventArgs on) {
			// Opens the single TaskListForm instance. Removing both handlers before adding them
			// keeps exactly one subscription of each, however often this runs, because delegate
			// removal matches on target and method.
			TaskListForm selO = TaskListForm.Instance();
			selO.EditTaskEvent    -= new Win32.Handler(EditTask);
			selO.NewTaskEvent     -= new Win32.Handler(NewTask);
			selO.EditTaskEvent    += new Win32.Handler(EditTask);
			selO.NewTaskEvent     += new Win32.Handler(NewTask);
			selO.Show();
			selO.Focus();
		}

		// ---------------------------------------------------------------------		
		private void settingsClick(object by, System.EventArgs on) {
			// The settings dialog receives the tab pages. After it closes, colors and top-most
			// state are read back from the settings.
			new SettingsForm(tabControl.TabPages).ShowDialog(this);
			refreshColor(this, EventArgs.Empty);
		}

		// ---------------------------------------------------------------------		
		private void  home_Click(object by, System.EventArgs on) {
			// Each language item only sets LanguageManager's current language; this handler
			// changes no control itself.
			LanguageManager.Manager.CurrentLanguage = "";
		}

		// ---------------------------------------------------------------------		
		private void  russian_Click(object by, System.EventArgs on) {
			LanguageManager.Manager.CurrentLanguage = "ru";
		}

		// ---------------------------------------------------------------------		
		private void  german_Click(object by, System.EventArgs on) {
			LanguageManager.Manager.CurrentLanguage = "de";
		}

		// ---------------------------------------------------------------------		
		private void  french_Click(object by, System.EventArgs on) {
			LanguageManager.Manager.CurrentLanguage = "fr";
		}

		// ---------------------------------------------------------------------		
		private void  spanish_Click(object by, System.EventArgs on) {
			LanguageManager.Manager.CurrentLanguage = "es";
		}

		// ---------------------------------------------------------------------		
		// help menu
		// ---------------------------------------------------------------------		
		private void help_Click(object by, System.EventArgs on) {
			// Help items open help topics by name through Win32.ShowHelp. F1, through
			// helpRequested, opens the same general topic as content_Click.
			Win32.ShowHelp(this, "Reminder");
		}

		// ---------------------------------------------------------------------		
		private void content_Click(object by, System.EventArgs on) {
			Win32.ShowHelp(this, "reminderall____general_info");
		}

		// ---------------------------------------------------------------------		
		private void helpRequested(object by, System.Windows.Forms.HelpEventArgs on) {
			content_Click(this, EventArgs.Empty);
		}

		// ---------------------------------------------------------------------		
		private void browseClick(object by, System.EventArgs on) {
			// The chosen file path reaches the editor only when the dialog is confirmed;
			// cancelling keeps the old text.
			if(soundFileDialog.ShowDialog() == DialogResult.OK) {
				soundFileText.Text  = soundFileDialog.FileName;
			}
		}

		// ---------------------------------------------------------------------		
		private void radioCheckedChanged(object by, System.EventArgs on) {
			// Enables only the controls of the checked sound option: the list for a standard
			// sound, and the text field and browse button for a file.
			standardSoundBox.Enabled      = standardSoundRadio.Checked;
			soundFileText.Enabled       = fileSoundRadio.Checked;
			browseButton.Enabled = fileSoundRadio.Checked;
		}

		/// <summary>
		/// Public entry points such as showReminder and showHolidays open the window on one tab, in
		/// the same way as the private tray handlers below.
		/// </summary>
		public void showReminder(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			tabControl.SelectedTab = reminderTab;
		}

		// ---------------------------------------------------------------------		
		private void holidayClick(object by, System.EventArgs on) {
			// Each tray entry shows the window through doubleClickIcon and then selects its own
			// tab.
			doubleClickIcon(by, on);
			tabControl.SelectedTab = holidaysTab;
		}

		// ---------------------------------------------------------------------		
		public void showHolidays(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			tabControl.SelectedTab = holidaysTab;
		}

		// ---------------------------------------------------------------------		
		private void datesClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			tabControl.SelectedTab = myDatesTab;
		}

		// ---------------------------------------------------------------------		
		private void phonesClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			tabControl.SelectedTab = phonesTab;
		}

		// ---------------------------------------------------------------------		
		private void worldTimeClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			tabControl.SelectedTab = worldTimeTab;
		}

		// ---------------------------------------------------------------------		
		private void hideFileClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			tabControl.SelectedTab = hiddenFilesTab;
		}

		// ---------------------------------------------------------------------		
		private void toggleTopMost(object by, EventArgs on) {
			// Flips the stored TopMostShow and applies it through refreshColor, which also updates
			// the tray check mark.
			Properties.TopMostShow = !Properties.TopMostShow;
			refreshColor(this, EventArgs.Empty);
		}

		private void openDateTime_Click(object by, EventArgs on) {
			// Opens the date and time control-panel applet by its file name through
			// CommonGUIToolSet.OpenUrl.
			CommonGUIToolSet.OpenUrl("timedate.cpl");
		}

		private void calculatorClick(object by, EventArgs on) {
			// If starting the calculator fails, an error box is shown whose text and caption come
			// from the controls calculatorErrorText and calculatorErrorCaption.
			try {
				System.Diagnostics.Process.Start("calc.exe");
			} catch {
				MessageBox.Show(calculatorErrorText.Text, calculatorErrorCaption.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void aboutClick(object by, EventArgs on) {
				new AboutForm().ShowDialog(this);
		}

		// ---------------------------------------------------------------------
		private void linkLabel1_LinkClicked(object by, EventArgs on) {
			CommonGUIToolSet.OpenUrl("http://www.product-home.example");
		}

		private void linkLabel5_Click(object by, EventArgs on) {
			CommonGUIToolSet.SendMail("ideas@product-home.example");
		}

		private void linkLabel6_Click(object by, EventArgs on) {
			CommonGUIToolSet.SendMail("reportabug@product-home.example");
		}

		private void linkLabel3_LinkClicked(object by, EventArgs on) {
			CommonGUIToolSet.OpenUrl("http://www.maker-home.example");
		}

		private void registrationClick(object by, EventArgs on) {
			// When License.@as() is true, the license information dialog opens; otherwise the
			// registration dialog opens.
			if(License.@as()) {
				new LicenseInfoForm().ShowDialog(this);
			} else {
				new RegistrationForm().ShowDialog(this);
			}
		}

		/// <summary>
		/// Opacity is set again on every tab change. Only the world-time tab worldTimeTab uses the
		/// half-transparent setting, and every other tab is fully opaque.
		/// </summary>
		private void tabChanged(object by, EventArgs on) {
			@as(null, null);
			if(tabControl.SelectedTab == worldTimeTab) {
				// The world-time tab reuses the checkbox handler, which applies half opacity when
				// transparentBox is checked, and then returns so the reset to full opacity below
				// is skipped.
				wtBack_CheckedChanged(worldTimeTab, EventArgs.Empty);
				return;
			}
			Opacity = 1;
		}

		// ---------------------------------------------------------------------
		private void hideTaskAdd() { 
			// Resets the holiday sound panel to silent, with the first list entry selected and no
			// file. These are the same defaults clearReminder sets for the reminder editor.
			holidaySoundBox.SelectedIndex = 0;
			holidaySoundFileText.Text            = "";
			holidayStandardRadio.Checked      = false;
			holidayFileRadio.Checked         = false;
			holidaySilentRadio.Checked          = true;
		}

		/// <summary>
		/// Reads the holiday sound the way showSound reads the reminder sound: a later checked
		/// option wins, none checked gives null, and list index 0 maps to SoundType 1.
		/// </summary>
		private Reminder getHideTask() {
			Reminder result = null;

			if(holidayStandardRadio.Checked) {
				result = new SoundReminder((SoundReminder.SoundType)Enum.Parse(typeof(SoundReminder.SoundType),((int)(holidaySoundBox.SelectedIndex+1)).ToString()));
			}

			if(holidayFileRadio.Checked) {
				result = new MessageSoundReminder(holidaySoundFileText.Text);
			}

			if(holidaySilentRadio.Checked) {
				result = new SilentReminder();
			}

			return result;
		}

		/// <summary>
		/// Shows a sound in the holiday panel after resetting it. SoundType 2 selects list index 1,
		/// and a sound of any other type stays silent.
		/// </summary>
		private void setHideTask(Reminder sound) {
			hideTaskAdd();

			if(sound is SoundReminder) {
				holidayStandardRadio.Checked  = true;
				holidaySoundBox.SelectedIndex = (int)((SoundReminder)sound).Type - 1;
			}
			if(sound is MessageSoundReminder) {
				holidayFileRadio.Checked     = true;
				holidaySoundFileText.Text        = ((MessageSoundReminder)sound).FileName;
			}
			if(sound is SilentReminder) {
				holidaySilentRadio.Checked      = true;
			}
		}

		// -----
		private void initHolidays() {
			// Fills the holiday page: the alert radios from the settings, the sound panel from
			// TaskManager.GetSound called with a new silent sound, the grid colors, and the
			// current month's holidays. The ChangedEvent subscription reloads the grid with the
			// last chosen interval whenever the task list reports a change.
			holidayAlertOn.Checked =   Properties.IsHolidayEnable;
			holidayAlertOff.Checked = ! holidayAlertOn.Checked;
			Reminder hideTask = TaskManager.Manager.GetSound(new SilentReminder());
			hideTaskAdd();
			setHideTask(hideTask);
			Lists.Initialize(holidaysGrid, Properties.ColorOddRow, Properties.ColorEvenRow);
			holidayClear(HolidayInterval.Month);
			TaskManager.Manager.TaskList.ChangedEvent += new EventHandler(refreshHolidays);
			Lists.SelectRow(holidaysGrid, 0);
		}

		private void refreshHolidays(object by, object on) {
			holidayClear(holidayInterval);
		}

		/// <summary>
		/// Loads the holidays of an interval from TaskManager, wraps each one for the grid, rebinds
		/// the grid and reapplies the stored column widths.
		/// </summary>
		private void holidayClear(HolidayInterval splan) {
			// The interval is remembered in holidayInterval so that refreshHolidays reloads the same view.
			holidayInterval = splan;
			ArrayList list = new ArrayList();
			foreach(Holiday hplan in TaskManager.Manager.GetItems(splan)) {
				list.Add(new HolidayWrapper(hplan));
			}
			Lists.SetDataSource(holidaysGrid, list, new HolidayWrapper(null));
			Lists.SetColumnWidths(holidaysGrid, holidayColumnWidths);
		}


		/// <summary>
		/// Each change of the holiday sound choice updates the controls and hands the new sound
		/// straight to TaskManager, so there is no separate save step.
		/// </summary>
		private void hideTask_CheckedChanged(object by, EventArgs on) {
			holidaySoundBox.Enabled = holidayStandardRadio.Checked;
			holidaySoundFileText.Enabled  = holidayFileRadio.Checked;
			holidayBrowseButton.Enabled = holidayFileRadio.Checked;
			TaskManager.Manager.Sound(getHideTask());
		}

		private void hideTaskStartUp_CheckedChanged(object by, EventArgs on) {
			// The alert setting is saved as soon as the radio changes.
			Properties.IsHolidayEnable = holidayAlertOn.Checked;
		}

		private void hideTaskBrowse_Click(object by, EventArgs on) {
			// A confirmed file choice is passed to TaskManager at once, as a radio change is;
			// cancelling changes nothing.
			if(soundFileDialog.ShowDialog() == DialogResult.OK) {
				holidaySoundFileText.Text  = soundFileDialog.FileName;
				TaskManager.Manager.Sound(getHideTask());
			}
		}

		// ---------------------------------------------------------------------	
		private void holidayToday_Click(object by, EventArgs on) {
			// The three interval buttons reload the grid for today, the month or all holidays, and
			// holidayClear remembers the choice.
			holidayClear(HolidayInterval.Today);
		}

		// ---------------------------------------------------------------------	
		private void holidayClick2(object by, EventArgs on) {
			holidayClear(HolidayInterval.Month);
		}

		// ---------------------------------------------------------------------	
		private void holidayClickAll(object by, EventArgs on) {
			holidayClear(HolidayInterval.All);
		}

		// ---------------------------------------------------------------------	
		private void holidayAdd_Click(object by, EventArgs on) {
			// HolidayForm with null opens an empty holiday, while the edit handler passes the
			// selected holiday.
			new HolidayForm(this, null).ShowDialog (this);
		}

		private void holidayEdit_Click(object by, EventArgs on) {
			// The current grid row is read as a HolidayWrapper; a wrapper without a task opens no
			// dialog.
			object sel0 = Lists.GetCurrent(holidaysGrid, new HolidayWrapper(null));
			if(((HolidayWrapper)sel0).Task != null) {
				new HolidayForm(this, (Holiday)((HolidayWrapper)sel0).Task).ShowDialog(this);
			}
		}

		private void holidayDelete_Click(object by, EventArgs on) {
			// Removes the selected holiday from the shared task list; a wrapper without a task
			// removes nothing.
			object sel0 = Lists.GetCurrent(holidaysGrid, new HolidayWrapper(null));
			if(((HolidayWrapper)sel0).Task != null) {
				TaskManager.Manager.TaskList.Remove(((HolidayWrapper)sel0).Task);
			}
		}

		private void holidayRefresh_Click(object by, EventArgs on) {
			// Opens the Holidays help topic.
			Win32.ShowHelp(this, "Holidays");
		}

		//=====================================================================
		// world times 

		private void loadWorldTimeList() {
			// Subscribes to zone list and clock changes and calls each handler once straight away,
			// so boxes and clocks are filled before the first change arrives. It then restores the
			// transparency setting.
			TimeZoneList.Manager.ChangedEvent += new Win32.Handler(changeWorldDateList);
			changeWorldDateList(TimeZoneList.Manager, null);
			TimeManager.Manager.ChangedEvent += new Win32.Handler(changeTime);
			changeTime(TimeManager.Manager, null);
			transparentBox.Checked = Properties.TransparentWorldTime;
		}

		private void changeWorldDateList(object by, object on) {
			// Binds the four city boxes. Slot numbers 1 to 4 are the keys of the stored city names
			// and must match those used in wtCity1_SelectedIndexChanged.
			setItem(city1Box, 1);
			setItem(city2Box, 2);
			setItem(city3Box, 3);
			setItem(city4Box, 4);
		}

		private void changeTime(object by, object on) {
			TimeManager.Manager.Set(city1Clock);
			TimeManager.Manager.Set(city2Clock);
			TimeManager.Manager.Set(city3Clock);
			TimeManager.Manager.Set(city4Clock);
		}

		private void setItem(ComboBox aBox, int anId) {
			// Gives the box the full zone list and selects the zone found under the name stored
			// for this slot. When that item is null, nothing is selected and wt_Change shows plain
			// UTC for the slot.
			string cityName = Properties.GetTimeZoneName(anId, "");
			aBox.DataSource = TimeZoneList.Manager.List;
			aBox.SelectedItem = TimeZoneList.Manager.Find(cityName);
		}

		private void wt_Change(DateTime aNow) {
			// Converts the tick time to UTC once and shows it, then sets each clock to that
			// instant in its box's zone; a box with no selection shows plain UTC.
			DateTime now  = aNow.ToUniversalTime();
			utcTimeLabel.Text = now.ToLongTimeString();

			city1Clock.Time = (city1Box.SelectedItem != null) ? ((TCWorldTime)city1Box.SelectedItem).TimeZone.ToLocalTime(now) : now;
			city2Clock.Time = (city2Box.SelectedItem != null) ? ((TCWorldTime)city2Box.SelectedItem).TimeZone.ToLocalTime(now) : now;
			city3Clock.Time = (city3Box.SelectedItem != null) ? ((TCWorldTime)city3Box.SelectedItem).TimeZone.ToLocalTime(now) : now;
			city4Clock.Time = (city4Box.SelectedItem != null) ? ((TCWorldTime)city4Box.SelectedItem).TimeZone.ToLocalTime(now) : now;
		}

		private void wt_CityChanged(ComboBox aBox, int anId) {
			// Saves the city name of the box's selection under its slot number. An empty selection
			// saves nothing, so the old name stays.
			TCWorldTime city = (TCWorldTime)aBox.SelectedItem;
			if(city != null) {
				Properties.SetTimeZoneName(anId, city.CityName);
			}
		}

		private void wtCity1_SelectedIndexChanged(object by, System.EventArgs on) {
			// One handler serves all four boxes; the sender decides which slot is written.
			if(by == city1Box) { wt_CityChanged(city1Box, 1); }
			if(by == city2Box) { wt_CityChanged(city2Box, 2); }
			if(by == city3Box) { wt_CityChanged(city3Box, 3); }
			if(by == city4Box) { wt_CityChanged(city4Box, 4); }
		}

		private void wtAdd_Click(object by, EventArgs on) {
			new ManageWorldTimes(this).ShowDialog(this);
		}

		private void wtRefresh_Click(object by, EventArgs on) {
			Win32.ShowHelp(this, "World_times");
		}

		private void wtBack_CheckedChanged(object by, EventArgs on) {
			// Saves the transparency choice and applies it: 0.5 opacity when checked, fully opaque
			// otherwise.
			Properties.TransparentWorldTime = transparentBox.Checked;
			Opacity = transparentBox.Checked ? 0.5 : 1;
		}

//====================================================================================
// myDates
//====================================================================================
		private void loadDatesList() {
			// Sets up the my-dates grid, fills it once, reloads it on each task list change and
			// selects the first row.
			Lists.Initialize(myDatesGrid, Properties.ColorOddRow, Properties.ColorEvenRow);
			refresheMyDates(TaskManager.Manager.TaskList, TaskManager.Manager.TaskList.Tasks);
			TaskManager.Manager.TaskList.ChangedEvent += new EventHandler(refresheMyDates);
			Lists.SelectRow(myDatesGrid, 0);
		}

		private void refresheMyDates(object by, object whath) {
			// Rebuilds the rows from TaskManager's MyDateTasks. The row number is the list count
			// before each add plus one, so rows are numbered 1, 2, 3 in list order.
			ArrayList aList = new ArrayList();
			foreach(MyDate myDate in TaskManager.Manager.TaskList.MyDateTasks) {
				aList.Add(new MyDatesWrapper(aList.Count + 1, myDate));
			}
			Lists.SetDataSource(myDatesGrid, aList, new MyDatesWrapper(0, null));
			Lists.SetColumnWidths(myDatesGrid, myDateColumnWidths);
		}

		private void showSecondaryClick(object by, EventArgs on) {
			// Shows the single SecondaryForm instance.
			SecondaryForm.Instance().Show();
		}

		private void addDateButton_Click(object by, EventArgs on) {
			// Both add handlers open an empty MyDateForm.
			new MyDateForm(this, null).ShowDialog(this);
		}

		private void addDate_Click(object by, EventArgs on) {
			new MyDateForm(this, null).ShowDialog(this);
		}

		private void editDate_Click(object by, EventArgs on) {
			// Opens the dialog for the selected row's date, and nothing when the row's wrapper has
			// no task.
			object sel0 = Lists.GetCurrent(myDatesGrid, new MyDatesWrapper(1, null));
			if(((MyDatesWrapper)sel0).Task != null) {
				new MyDateForm(this, (MyDate)((MyDatesWrapper)sel0).Task).ShowDialog(this);
			}
		}

		private void deleteDate_Click(object by, EventArgs on) {
			// Removes the selected date from the shared task list; a wrapper without a task
			// removes nothing.
			object sel0 = Lists.GetCurrent(myDatesGrid, new MyDatesWrapper(1, null));
			if(((MyDatesWrapper)sel0).Task != null) {
				TaskManager.Manager.TaskList.Remove(((MyDatesWrapper)sel0).Task);
			}
		}

		private void datesHelp_Click(object by, EventArgs on) {
			// Opens the My_dates help topic.
			Win32.ShowHelp(this, "My_dates");
		}
	}
}
