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

		public void ChangeLanguage(object by, object on) {
			// The chosen language is stored in the settings first, so it is kept even if
			// relabelling below fails part way.
			Properties.CurrentLanguage = LanguageManager.Manager.CurrentLanguage;
			Globalization.Relabel(this);
			refreshLanguageMenu();
			// A new DateTimeFormatInfo() is culture-invariant, so month names come out in English
			// whatever interface language is chosen. Month - 1 maps 1..12 to the 0-based array,
			// e.g. March (3) gives MonthNames[2].
			hy.Text = new DateTimeFormatInfo().MonthNames[DateTime.Now.Month - 1];
			jl.Text = new DateTimeFormatInfo().MonthNames[DateTime.Now.Month - 1];
			//
			im.HeaderText = LanguageManager.Manager.@base(this, "holidayDayColumn",   im.HeaderText);
			il.HeaderText = LanguageManager.Manager.@base(this, "holidayMonthColumn", il.HeaderText);
			io.HeaderText = LanguageManager.Manager.@base(this, "holidayEventColumn", io.HeaderText);
			//
			ji.HeaderText = LanguageManager.Manager.@base(this, "myDateDateColumn",     ji.HeaderText);
			jj.HeaderText = LanguageManager.Manager.@base(this, "myDateEventColumn",    jj.HeaderText);
			jh.HeaderText = LanguageManager.Manager.@base(this, "myDateNumberColumn",   jh.HeaderText);
			jk.HeaderText = LanguageManager.Manager.@base(this, "myDateNotifyColumn",   jk.HeaderText);
			// Mono's DataGrid repaints a changed header text only with the whole list.
			ix.Invalidate();
			//
			ls.HeaderText = LanguageManager.Manager.@base(this, "phoneNameColumn",          ls.HeaderText);
			lq.HeaderText = LanguageManager.Manager.@base(this, "phoneLastNameColumn",      lq.HeaderText);
			lr.HeaderText = LanguageManager.Manager.@base(this, "phoneOfficePhoneColumn",   lr.HeaderText);
			// ============================================
			hd.Text = LanguageManager.Manager.@as(this, "managerMenu", hd.Text);
			he.Text = LanguageManager.Manager.@as(this, "toolsMenu", he.Text);
			ml.Text = LanguageManager.Manager.@as(this, "calculatorMenu", ml.Text);
			mo.Text = LanguageManager.Manager.@as(this, "dateTimePropertiesMenu", mo.Text);
			hm.Text = LanguageManager.Manager.@as(this, "helpMenuMain", hm.Text);
			hf.Text = LanguageManager.Manager.@as(this, "settingMenu", hf.Text);
			hg.Text = LanguageManager.Manager.@as(this, "languageMenu", hg.Text);
			hh.Text = LanguageManager.Manager.@as(this, "englishMenu", hh.Text);
			hi.Text = LanguageManager.Manager.@as(this, "germanMenu", hi.Text);
			hj.Text = LanguageManager.Manager.@as(this, "frenchMenu", hj.Text);
			hk.Text = LanguageManager.Manager.@as(this, "spanishMenu", hk.Text);
			hl.Text = LanguageManager.Manager.@as(this, "russianMenu", hl.Text);
			ge.Text = LanguageManager.Manager.@as(this, "helpMenu", ge.Text);
			hn.Text = LanguageManager.Manager.@as(this, "homePageMenu", hn.Text);
			mf.Text = LanguageManager.Manager.@as(this, "sendIdeaMenu", mf.Text);
			mg.Text = LanguageManager.Manager.@as(this, "reportBugMenu", mg.Text);
			mh.Text = LanguageManager.Manager.@as(this, "galvadorHomeMenu", mh.Text);
			mi.Text = LanguageManager.Manager.@as(this, "registrationMenu", mi.Text);
			ho.Text = LanguageManager.Manager.@as(this, "aboutMenu", ho.Text);

			// =======================
			mu.Text = LanguageManager.Manager.@as(this, "topMostMenuTray", mu.Text);
			jq.Text = LanguageManager.Manager.@as(this, "managerMenuTray", jq.Text);
			jp.Text = LanguageManager.Manager.@as(this, "reminderMenuTray", jp.Text);
			jr.Text = LanguageManager.Manager.@as(this, "holidayMenuTray", jr.Text);
			js.Text = LanguageManager.Manager.@as(this, "myDateMenuTray", js.Text);
			ma.Text = LanguageManager.Manager.@as(this, "phoneMenuTray", ma.Text);
			jt.Text = LanguageManager.Manager.@as(this, "worldTimeMenuTray", jt.Text);
			ju.Text = LanguageManager.Manager.@as(this, "hideFileMenuTray", ju.Text);
			jo.Text = LanguageManager.Manager.@as(this, "exitMenuTray", jo.Text);
			//
			kr.Text = LanguageManager.Manager.@as(this, "holidayAddMenu", kr.Text);
			ks.Text = LanguageManager.Manager.@as(this, "holidayEditMenu", ks.Text);
			kt.Text = LanguageManager.Manager.@as(this, "holidayDeleteMenu", kt.Text);
			//
			kw.Text = LanguageManager.Manager.@as(this, "myDateAddMenu", kw.Text);
			kx.Text = LanguageManager.Manager.@as(this, "myDateEditMenu", kx.Text);
			ky.Text = LanguageManager.Manager.@as(this, "myDateDeleteMenu", ky.Text);
			//
			mc.Text = LanguageManager.Manager.@as(this, "phoneAddMenu", mc.Text);
			md.Text = LanguageManager.Manager.@as(this, "phoneEditMenu", md.Text);
			me.Text = LanguageManager.Manager.@as(this, "phoneDeleteMenu", me.Text);
		}

		private void refreshLanguageMenu() {
			hh.Checked = LanguageManager.Manager.CurrentLanguage == "" || LanguageManager.Manager.CurrentLanguage == "";
			hk.Checked = LanguageManager.Manager.CurrentLanguage == "es" ;
			hl.Checked = LanguageManager.Manager.CurrentLanguage == "ru" ;
			hi.Checked = LanguageManager.Manager.CurrentLanguage == "de" ;
			hj.Checked = LanguageManager.Manager.CurrentLanguage == "fr" ;
		}

		// ---------------------------------------------------------------------
		private void clearTask() {
			// Any task still bound is released first without saving, so an open edit reverts to
			// Active and a postponed one is closed.
			editeReminter(false);

			go.Text                  = "";
			lt.Value = DateTime.Now.AddMilliseconds(1);
			lu.Value = lt.Value;
			clearReminder();
			clearDaysOfWeak();
		}

		private void clearDaysOfWeak() {
			gn.Checked = false;
			gq.Checked = false;
			gr.Checked = false;
			gs.Checked = false;
			gt.Checked = false;
			ht.Checked = false;
			gu.Checked = false;

			mr.Checked = false;
		}

		private void clearReminder() {
			gv.Checked      = false;
			hp.Checked      = false;
			gw.Checked      = true;
			hq.SelectedIndex = 0;
			hr.Text         = "";
		}

		private void show(Task task) {
			// clearTask releases any previously shown task before ku is set to the new one.
			clearTask();
			ku = task;

			go.Text = task.Message;
			show(task.Sound);
			show(task.Date);
		}

		private void show(Reminder sound) {
			clearReminder();

			if(sound is SoundReminder) {
				gv.Checked   = true;
				// The combo index is the sound type minus one, and line 214 adds the one back.
				// Type 1 shows as index 0, and index 0 saves as type 1.
				hq.SelectedIndex = (int)((SoundReminder)sound).Type - 1;
			}
			if(sound is MessageSoundReminder) {
				hp.Checked = true;
				hr.Text   = ((MessageSoundReminder)sound).FileName;
			}
			if(sound is SilentReminder) {
				gw.Checked = true;
			}
		}

		private void show(IReminderDate date) {
			clearDaysOfWeak();
			lt.Value = date.Date;
			lu.Value = date.Date;

			if(date is MoreReminderDate) {
				// Bit layout must stay in step with showDaysOfWeek: gu is bit 1, and gn, gq, gr,
				// gs, gt, ht are bits 2, 4, 8, 16, 32, 64. For example, a mask of 34 (2 | 32)
				// checks gn and gt only.
				gn.Checked = (2  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				gq.Checked = (4  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				gr.Checked = (8  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				gs.Checked = (16 & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				gt.Checked = (32 & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				ht.Checked = (64 & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
				gu.Checked = (1  & (int)((MoreReminderDate) date).DaysOfWeek) != 0 ;
			}
		}

		// ---------------------------------------------------------------------
		private Task showFromForm(Task task) {
			if(task == null) {
				task = new ReminderTask(go.Text, showDtate(), showSound());
			} else {
				task.Message = go.Text;
				task.Date    = showDtate();
				task.Sound   = showSound();
			}
			return task;
		}

		// ---------------------------------------------------------------------
		private Reminder showSound() {
			Reminder result = null;
			if(gv.Checked) {
				// The index + 1 is turned into its number text and parsed into the enum, so the
				// combo order must match the enum's numeric order.
				result = new SoundReminder((SoundReminder.SoundType)Enum.Parse(typeof(SoundReminder.SoundType),((int)(hq.SelectedIndex+1)).ToString()));
			}

			if(hp.Checked) {
				result = new MessageSoundReminder(hr.Text);
			}

			// The checks run in order and a later checked option replaces an earlier one. If no
			// option is checked, the result is null.
			if(gw.Checked) {
				result = new SilentReminder();
			}

			return result;
		}

		// ---------------------------------------------------------------------
		private ReminderDate showDtate() {
			// The day comes from lu and the time of day from lt. For example, lu on the 7th with
			// lt at 14:30 gives the 7th at 14:30.
			DateTime date1   = lu.Value.Date + lt.Value.TimeOfDay;
			ReminderDate result;

			// A non-zero mask gives a repeating MoreReminderDate; otherwise the reminder fires
			// once.
			if(showDaysOfWeek() != 0) {
				result = new MoreReminderDate(date1, showDaysOfWeek());
			} else {
				result = new ReminderDate(date1);
			}

			return result;
		}

		// ---------------------------------------------------------------------
		private DayOfWeekEnum showDaysOfWeek() {
			// Builds the weekday mask from the seven boxes, using the same bits that
			// show(IReminderDate) reads back. Zero means no weekday is checked, and showDtate then
			// makes a one-off ReminderDate.
			return (DayOfWeekEnum)(
				(gn.Checked ?  2 : 0) | 
				(gq.Checked ?  4 : 0) | 
				(gr.Checked ?  8 : 0) | 
				(gs.Checked ? 16 : 0) |
				(gt.Checked ? 32 : 0) | 
				(ht.Checked ? 64 : 0) |
				(gu.Checked ?  1 : 0));
		}


		// ---------------------------------------------------------------------
		private void selectAllClick(object by, EventArgs on ) {
			gn.Checked = mr.Checked;
			gq.Checked = mr.Checked;
			gr.Checked = mr.Checked;
			gs.Checked = mr.Checked;
			gt.Checked = mr.Checked;
			ht.Checked = mr.Checked;
			gu.Checked = mr.Checked;
		}

		// ---------------------------------------------------------------------
		private void editeReminter(bool save) {
			// The form is bound to a task in ku, and that task's state decides what closing the
			// edit does.
			if(ku != null) {
				switch (ku.State) {
					// An edited task goes back to Active whether or not the form contents are
					// saved.
					case TaskState.Edit :
						if(save) { 
							ku = showFromForm(ku);
						}
						ku.State = TaskState.Active;
						break;
					// A postponed task becomes Active again only when saved; dropping the edit
					// closes it.
					case TaskState.Putoff :
						if(save) { 
							ku = showFromForm(ku);
							ku.State = TaskState.Active;
						} else {
							ku.State = TaskState.Close;
						}
						break;
					default :
						System.Console.Out.WriteLine("Wrong task state : " + ku);
						break;
				}
			} else if(save) {
				ku = showFromForm(null);
				TaskManager.Manager.TaskList.Add(ku);
			}

			// The form is always unbound afterwards, so a later clear cannot touch this task
			// again.
			ku = null;
		}

		// ---------------------------------------------------------------------
		public void EditTask(object by, object on) {
			show((Task) on);
			hv.SelectedIndex = 0;
			Show();
			Focus();
		}

		public void NewTask(object by, object on) {
			notifyIcon_Click(by, System.EventArgs.Empty);
		}

		// ---------------------------------------------------------------------
		private bool checkOver() {
			if(License.aaw()) {
				// While License.aaw() holds, the reminder day may be at most one day ahead. At
				// 10:00 on the 5th, the 6th passes because its midnight is earlier than the 6th at
				// 10:00. The 7th is refused, and the form keeps its contents.
				if(showDtate().Date > DateTime.Now.AddDays(1)) {
					new TrialLimitForm(this).ShowDialog(this);
					return true;
				}
			}
			return false;
		}


		// ---------------------------------------------------------------------
		private void addClick(object by, EventArgs on) {
			// An empty message saves nothing; the form is only cleared.
			if(go.Text.Length > 0) {
				if(!checkOver()) {
					editeReminter(true);
				} else {
					// The early return keeps the entered data on screen after the trial limit
					// dialog.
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
			// The tray click saves pending input the same way as the add button, then opens a
			// blank reminder tab.
			if(go.Text.Length > 0 && !checkOver()) {
				editeReminter(true);
			}
			clearTask();
			hv.SelectedTab = gf;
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
				Win32.SetForegroundWindow((uint)Handle.ToInt32());
				Win32.TrackPopupMenu((uint)hb.Handle.ToInt32(), 64u, 
					Cursor.Position.X, Cursor.Position.Y, (uint)Handle.ToInt32(), 0u);
				Win32.PostMessage((uint)Handle.ToInt32(), 0u, 0, 0);
			}
		}

		// ---------------------------------------------------------------------
		private void exitClick(object by, System.EventArgs on) {
			// Any bound task is released without saving before the window closes.
			editeReminter(false);

			Close();
		}

		// ---------------------------------------------------------------------
		private void formResize(object by, System.EventArgs on) { // hide
			// Minimizing hides the window to the tray instead of leaving it on the taskbar.
			if(WindowState == FormWindowState.Minimized) {
				closeClick(by, on);
			}
		}

		// ---------------------------------------------------------------------
		private void form_Load(object by, System.EventArgs on) {
			ij.Enabled = false;

			// The registration reminder shows only when the program is unlicensed and the reminder
			// delay since the first start has passed.
			if(!License.@as() && Properties.FirstStartDate + Properties.RegistrationRemindAfter <= DateTime.Now) {
				new RegistrationReminderForm().ShowDialog(this);
			}
			@as(this, null);
			// A stored tab index past the last tab falls back to the first tab.
			hv.SelectedIndex = Properties.StartUpTab >= hv.TabCount ? 0 : Properties.StartUpTab;
			// The window opens at startup unless mv and the hide-at-startup setting are both true.
			if(!mv || !Properties.StartUpHide) { 
                doubleClickIcon(this, System.EventArgs.Empty);
			}
		}

		// ---------------------------------------------------------------------
		private void timer_Tick(object by, System.EventArgs on) {
			// Every tick drives the world clocks and lets the task manager check which tasks are
			// due at this moment.
			gp.Value = System.DateTime.Now;
			wt_Change(gp.Value);
			TaskManager.Manager.Tick(this, gp.Value);
		}

		// ---------------------------------------------------------------------
		protected override void WndProc(ref Message by) {
			switch(by.Msg) {
				case 0x0112 :   // WM_SYSCOMMAND
					// The minimize command is handled here and not passed to base. The window is
					// hidden and the form cleared instead of minimized.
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
			// refreshColor also reapplies the top-most setting, and toggleTopMost relies on this.
			TopMost = Properties.TopMostShow;
			mu.Checked = TopMost;
			System.Console.Out.WriteLine("TopMost = " + TopMost);

			Lists.SetColors(hx, Properties.ColorOddRow, Properties.ColorEvenRow);
			Lists.SetColors(ix, Properties.ColorOddRow, Properties.ColorEvenRow);
			Lists.SetColors(lo, Properties.ColorOddRow, Properties.ColorEvenRow);
		}

		// ---------------------------------------------------------------------
		private void addTask(object by, System.EventArgs on) {
			TaskListForm selO = TaskListForm.Instance();
			// Handlers are removed before being added. If the same list form comes back on
			// repeated clicks, it then holds each handler once and does not fire twice.
			selO.EditTaskEvent    -= new Win32.Handler(EditTask);
			selO.NewTaskEvent     -= new Win32.Handler(NewTask);
			selO.EditTaskEvent    += new Win32.Handler(EditTask);
			selO.NewTaskEvent     += new Win32.Handler(NewTask);
			selO.Show();
			selO.Focus();
		}

		// ---------------------------------------------------------------------		
		private void settingsClick(object by, System.EventArgs on) {
			new SettingsForm(hv.TabPages).ShowDialog(this);
			refreshColor(this, EventArgs.Empty);
		}

		// ---------------------------------------------------------------------		
		private void  home_Click(object by, System.EventArgs on) {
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
			if(hu.ShowDialog() == DialogResult.OK) {
				hr.Text  = hu.FileName;
			}
		}

		// ---------------------------------------------------------------------		
		private void radioCheckedChanged(object by, System.EventArgs on) {
			hq.Enabled      = gv.Checked;
			hr.Enabled       = hp.Checked;
			hs.Enabled = hp.Checked;
		}

		public void showReminder(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = gf;
		}

		// ---------------------------------------------------------------------		
		private void holidayClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = gg;
		}

		// ---------------------------------------------------------------------		
		public void showHolidays(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = gg;
		}

		// ---------------------------------------------------------------------		
		private void datesClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = ip;
		}

		// ---------------------------------------------------------------------		
		private void phonesClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = jw;
		}

		// ---------------------------------------------------------------------		
		private void worldTimeClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = kp;
		}

		// ---------------------------------------------------------------------		
		private void hideFileClick(object by, System.EventArgs on) {
			doubleClickIcon(by, on);
			hv.SelectedTab = gh;
		}

		// ---------------------------------------------------------------------		
		private void toggleTopMost(object by, EventArgs on) {
			Properties.TopMostShow = !Properties.TopMostShow;
			refreshColor(this, EventArgs.Empty);
		}

		private void openDateTime_Click(object by, EventArgs on) {
			CommonGUIToolSet.OpenUrl("timedate.cpl");
		}

		private void calculatorClick(object by, EventArgs on) {
			try {
				System.Diagnostics.Process.Start("calc.exe");
			} catch {
				// If the calculator cannot be started, a localized error message is shown instead
				// of an exception.
				MessageBox.Show(mn.Text, mm.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
			if(License.@as()) {
				new LicenseInfoForm().ShowDialog(this);
			} else {
				new RegistrationForm().ShowDialog(this);
			}
		}

		/// <summary>
		/// Opacity is set again on every tab change. Only the world-time tab kp uses the
		/// half-transparent setting, and every other tab is fully opaque.
		/// </summary>
		private void tabChanged(object by, EventArgs on) {
			@as(null, null);
			if(hv.SelectedTab == kp) {
				wtBack_CheckedChanged(kp, EventArgs.Empty);
				return;
			}
			Opacity = 1;
		}

		// ---------------------------------------------------------------------
		private void hideTaskAdd() { 
			ig.SelectedIndex = 0;
			ih.Text            = "";
			ic.Checked      = false;
			id.Checked         = false;
			ie.Checked          = true;
		}

		private Reminder getHideTask() {
			Reminder result = null;

			if(ic.Checked) {
				result = new SoundReminder((SoundReminder.SoundType)Enum.Parse(typeof(SoundReminder.SoundType),((int)(ig.SelectedIndex+1)).ToString()));
			}

			if(id.Checked) {
				result = new MessageSoundReminder(ih.Text);
			}

			if(ie.Checked) {
				result = new SilentReminder();
			}

			return result;
		}

		private void setHideTask(Reminder sound) {
			hideTaskAdd();

			if(sound is SoundReminder) {
				ic.Checked  = true;
				ig.SelectedIndex = (int)((SoundReminder)sound).Type - 1;
			}
			if(sound is MessageSoundReminder) {
				id.Checked     = true;
				ih.Text        = ((MessageSoundReminder)sound).FileName;
			}
			if(sound is SilentReminder) {
				ie.Checked      = true;
			}
		}

		// -----
		private void initHolidays() {
			ia.Checked =   Properties.IsHolidayEnable;
			hz.Checked = ! ia.Checked;
			// A silent reminder is passed as the default, and the result fills the holiday alert
			// controls.
			Reminder hideTask = TaskManager.Manager.GetSound(new SilentReminder());
			hideTaskAdd();
			setHideTask(hideTask);
			Lists.Initialize(hx, Properties.ColorOddRow, Properties.ColorEvenRow);
			holidayClear(HolidayInterval.Month);
			// Holidays are rebuilt whenever the task list changes, keeping the interval last
			// shown.
			TaskManager.Manager.TaskList.ChangedEvent += new EventHandler(refreshHolidays);
			Lists.SelectRow(hx, 0);
		}

		private void refreshHolidays(object by, object on) {
			holidayClear(lv);
		}

		private void holidayClear(HolidayInterval splan) {
			// The interval is remembered in lv so that refreshHolidays reloads the same view.
			lv = splan;
			ArrayList list = new ArrayList();
			foreach(Holiday hplan in TaskManager.Manager.GetItems(splan)) {
				list.Add(new HolidayWrapper(hplan));
			}
			// The empty wrapper stands for "no selection"; edit and delete check its Task for
			// null.
			Lists.SetDataSource(hx, list, new HolidayWrapper(null));
			Lists.SetColumnWidths(hx, ga);
		}


		private void hideTask_CheckedChanged(object by, EventArgs on) {
			ig.Enabled = ic.Checked;
			ih.Enabled  = id.Checked;
			ii.Enabled = id.Checked;
			// Every change to the holiday alert options is pushed to the task manager at once;
			// there is no separate save step.
			TaskManager.Manager.Sound(getHideTask());
		}

		private void hideTaskStartUp_CheckedChanged(object by, EventArgs on) {
			Properties.IsHolidayEnable = ia.Checked;
		}

		private void hideTaskBrowse_Click(object by, EventArgs on) {
			if(hu.ShowDialog() == DialogResult.OK) {
				ih.Text  = hu.FileName;
				TaskManager.Manager.Sound(getHideTask());
			}
		}

		// ---------------------------------------------------------------------	
		private void holidayToday_Click(object by, EventArgs on) {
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
			new HolidayForm(this, null).ShowDialog (this);
		}

		private void holidayEdit_Click(object by, EventArgs on) {
			// An empty or missing selection yields a wrapper whose Task is null, so nothing opens.
			object sel0 = Lists.GetCurrent(hx, new HolidayWrapper(null));
			if(((HolidayWrapper)sel0).Task != null) {
				new HolidayForm(this, (Holiday)((HolidayWrapper)sel0).Task).ShowDialog(this);
			}
		}

		private void holidayDelete_Click(object by, EventArgs on) {
			object sel0 = Lists.GetCurrent(hx, new HolidayWrapper(null));
			if(((HolidayWrapper)sel0).Task != null) {
				TaskManager.Manager.TaskList.Remove(((HolidayWrapper)sel0).Task);
			}
		}

		private void holidayRefresh_Click(object by, EventArgs on) {
			Win32.ShowHelp(this, "Holidays");
		}

		//=====================================================================
		// world times 

		private void loadWorldTimeList() {
			TimeZoneList.Manager.ChangedEvent += new Win32.Handler(changeWorldDateList);
			changeWorldDateList(TimeZoneList.Manager, null);
			TimeManager.Manager.ChangedEvent += new Win32.Handler(changeTime);
			changeTime(TimeManager.Manager, null);
			ms.Checked = Properties.TransparentWorldTime;
		}

		private void changeWorldDateList(object by, object on) {
			setItem(jb, 1);
			setItem(ja, 2);
			setItem(iz, 3);
			setItem(iy, 4);
		}

		private void changeTime(object by, object on) {
			TimeManager.Manager.Set(jd);
			TimeManager.Manager.Set(jc);
			TimeManager.Manager.Set(jf);
			TimeManager.Manager.Set(ko);
		}

		private void setItem(ComboBox aBox, int anId) {
			// The ids 1 to 4 name the stored city slots and must match those used in
			// wtCity1_SelectedIndexChanged.
			string cityName = Properties.GetTimeZoneName(anId, "");
			aBox.DataSource = TimeZoneList.Manager.List;
			aBox.SelectedItem = TimeZoneList.Manager.Find(cityName);
		}

		private void wt_Change(DateTime aNow) {
			// The clocks work from UTC. A box with no city selected shows UTC itself, not local
			// time.
			DateTime now  = aNow.ToUniversalTime();
			je.Text = now.ToLongTimeString();

			jd.Time = (jb.SelectedItem != null) ? ((TCWorldTime)jb.SelectedItem).TimeZone.ToLocalTime(now) : now;
			jc.Time = (ja.SelectedItem != null) ? ((TCWorldTime)ja.SelectedItem).TimeZone.ToLocalTime(now) : now;
			jf.Time = (iz.SelectedItem != null) ? ((TCWorldTime)iz.SelectedItem).TimeZone.ToLocalTime(now) : now;
			ko.Time = (iy.SelectedItem != null) ? ((TCWorldTime)iy.SelectedItem).TimeZone.ToLocalTime(now) : now;
		}

		private void wt_CityChanged(ComboBox aBox, int anId) {
			TCWorldTime city = (TCWorldTime)aBox.SelectedItem;
			if(city != null) {
				// Only a real selection is saved, so clearing a box keeps the last stored city.
				Properties.SetTimeZoneName(anId, city.CityName);
			}
		}

		private void wtCity1_SelectedIndexChanged(object by, System.EventArgs on) {
			if(by == jb) { wt_CityChanged(jb, 1); }
			if(by == ja) { wt_CityChanged(ja, 2); }
			if(by == iz) { wt_CityChanged(iz, 3); }
			if(by == iy) { wt_CityChanged(iy, 4); }
		}

		private void wtAdd_Click(object by, EventArgs on) {
			new ManageWorldTimes(this).ShowDialog(this);
		}

		private void wtRefresh_Click(object by, EventArgs on) {
			Win32.ShowHelp(this, "World_times");
		}

		private void wtBack_CheckedChanged(object by, EventArgs on) {
			Properties.TransparentWorldTime = ms.Checked;
			// 0.5 is half transparent and applies to the whole form.
			Opacity = ms.Checked ? 0.5 : 1;
		}

//====================================================================================
// myDates
//====================================================================================
		private void loadDatesList() {
			Lists.Initialize(ix, Properties.ColorOddRow, Properties.ColorEvenRow);
			refresheMyDates(TaskManager.Manager.TaskList, TaskManager.Manager.TaskList.Tasks);
			TaskManager.Manager.TaskList.ChangedEvent += new EventHandler(refresheMyDates);
			Lists.SelectRow(ix, 0);
		}

		private void refresheMyDates(object by, object whath) {
			ArrayList aList = new ArrayList();
			foreach(MyDate myDate in TaskManager.Manager.TaskList.MyDateTasks) {
				// Row numbers start at 1 and follow the list order.
				aList.Add(new MyDatesWrapper(aList.Count + 1, myDate));
			}
			Lists.SetDataSource(ix, aList, new MyDatesWrapper(0, null));
			Lists.SetColumnWidths(ix, gb);
		}

		private void showSecondaryClick(object by, EventArgs on) {
			SecondaryForm.Instance().Show();
		}

		private void addDateButton_Click(object by, EventArgs on) {
			new MyDateForm(this, null).ShowDialog(this);
		}

		private void addDate_Click(object by, EventArgs on) {
			new MyDateForm(this, null).ShowDialog(this);
		}

		private void editDate_Click(object by, EventArgs on) {
			// The wrapper numbered 1 with no task is the value that comes back when nothing is
			// selected.
			object sel0 = Lists.GetCurrent(ix, new MyDatesWrapper(1, null));
			if(((MyDatesWrapper)sel0).Task != null) {
				new MyDateForm(this, (MyDate)((MyDatesWrapper)sel0).Task).ShowDialog(this);
			}
		}

		private void deleteDate_Click(object by, EventArgs on) {
			object sel0 = Lists.GetCurrent(ix, new MyDatesWrapper(1, null));
			if(((MyDatesWrapper)sel0).Task != null) {
				TaskManager.Manager.TaskList.Remove(((MyDatesWrapper)sel0).Task);
			}
		}

		private void datesHelp_Click(object by, EventArgs on) {
			Win32.ShowHelp(this, "My_dates");
		}
	}
}
