/*
 * Holds the one task list the alarm runs on. It loads the list from the predefined XML file,
 * writes all three task groups back to that file whenever the list reports a change, and on each
 * tick finds the tasks that are due and shows them. Every tick pass goes through GetItems, which
 * moves each due Active task to Show, so IsTime stops matching it. Each pass then starts sounds
 * and opens forms. The holiday helpers filter holidays by day and month and read or set the
 * holiday sound.
 */
using System; // DateTime
using System.Collections; // IList, ArrayList

using Manager.Class; // EventHandler
using Manager.Misc; // Alarm, TimerInstance
using Manager.Abstract.Task; // List, Tasks
using System.Windows.Forms;

namespace Manager
{

	/// <summary> TaskManager, مدیریت وظیفه
	/// </summary>
	public class TaskManager
	{
		/// <summary> Manager مدیر
		/// </summary>
		static protected TaskManager manager;
		protected Abstract.Task.List taskList;

		/// <summary> سازنده
		/// </summary>
		protected TaskManager() : base()
		{
			// A null result leaves the list empty.
			Abstract.Task.Tasks tasks = ( Abstract.Task.Tasks )Clock.Productivity.XmlObjectIO.ReadObject( Misc.File.Predefine, typeof( Abstract.Task.Tasks ) );
			
			taskList = new Abstract.Task.List();
			
            if ( tasks != null )
			{
                // Each setter runs List.Set, which adds the tasks into the shared list and
                // subscribes to their change events.
                taskList.BeginEdit();
                taskList.ReminderTasks = tasks.Reminders;
                taskList.HolidayTasks = tasks.Holidays;
                taskList.MyDateTasks = tasks.MyDates;
                taskList.MakeValid();
			}

			// Subscribing only after the load means that loading does not write the file straight
			// back.
			taskList.ChangedEvent += new EventHandler( this.ItemChanged );
		}
		
		/// <summary> TaskList،فهرست وظیفه
		/// </summary>
		public Abstract.Task.List TaskList
		{
			get
			{
				return taskList;
			}
		}

		/// <summary> Manager،مدیر
		/// </summary>
		public static TaskManager Manager 
		{
			get 
			{
				// The manager is built on first access, so the file is read then.
				if ( manager == null )
				{
					manager = new TaskManager();
				}
				return manager;
			}
		}

		/// <summary> Save، ذخیره
		/// </summary>
		public void Save()
		{
			// Writes the current lists even when no change event was raised.
			ItemChanged( taskList, null  );
		}

 		/// <summary> ItemChanged، تغییر داده شده
		/// </summary>
		protected void ItemChanged( object sender, object e)
		{
			// Each group is filtered by type from the live list and copied into its own ArrayList.
			// The whole file is then rewritten on every reported change.
			Abstract.Task.Tasks tasks = new Abstract.Task.Tasks();
			tasks.Reminders = new ArrayList(taskList.ReminderTasks);
			tasks.Holidays = new ArrayList(taskList.HolidayTasks);
			tasks.MyDates = new ArrayList(taskList.MyDateTasks);
            Clock.Productivity.XmlObjectIO.WriteObject( Misc.File.Predefine, typeof( Abstract.Task.Tasks ), tasks );
		}

		/// <summary> GetItems، دریافت اطلاعات
		/// </summary>
		protected IList GetItems( IList pTasks, DateTime pNumeral )
		{
			IList tempTasks = new ArrayList();
			// Only Active tasks are looked at. Holiday tasks are skipped when holidays are turned
			// off in the settings.
			foreach ( Abstract.Task.Base baseTask in taskList.Get( pTasks, TaskState.Active ) ) 
			{
				if ( ( !( baseTask is Abstract.Task.Date.Holiday ) || Client.FolderSettings.IsHolidayEnable )
				     && baseTask.IsTime( pNumeral ) )
				{
					// Setting Show both marks the task as displayed and makes IsTime false for it,
					// because IsTime requires Active. This stops the same task from firing again
					// on later ticks.
					taskList.BeginEdit();
					baseTask.State = TaskState.Show;
					tempTasks.Add( baseTask );
				}
			}
			// MakeValid runs only when an edit is open, as it is after any task was shown above.
			if ( taskList.IsEdit )
				taskList.MakeValid();
			return tempTasks;
		}


		/// <summary> GetItems، دریافت اطلاعات
		/// </summary>
		public IList GetItems( Abstract.HolidayList pHolidayList )
		{
			// All returns every holiday. Today matches both day and month, while Month, and any
			// other value, matches the month alone. The year is never compared.
			if( pHolidayList == Abstract.HolidayList.All )
			{
				return taskList.HolidayTasks;
			}
			else
			{
				ArrayList tempTasks = new ArrayList();

				foreach ( Abstract.Task.Date.Holiday holiday in taskList.HolidayTasks ) 
				{
					switch ( pHolidayList )
					{
						case Abstract.HolidayList.Today :
							if ( holiday.Date.Date.Day == DateTime.Now.Day )
							if ( holiday.Date.Date.Month == DateTime.Now.Month ) 
							{
								tempTasks.Add( holiday );
							}
							break;
						case Abstract.HolidayList.Month :
						default:
							if ( holiday.Date.Date.Month == DateTime.Now.Month ) 
							{
								tempTasks.Add( holiday );
							}
							break;
					}
				}			
				return tempTasks;
			}
		}

		/// <summary> Sound،صدا
		/// </summary>
		public void Sound( Misc.Alarm pSound )
		{
			if ( pSound != null ) 
			{
				taskList.BeginEdit();
                foreach (Abstract.Task.Date.Holiday holiday in taskList.HolidayTasks)
				{
					// Each holiday gets its own Clone result. The Sound setter stops the holiday's
					// previous sound.
					holiday.Sound = (Misc.Alarm)pSound.Clone();
				}
				taskList.MakeValid();
			}
		}
		
		/// <summary> GetSound،دریافت اطلاعات صدا
		/// </summary>
		public Misc.Alarm GetSound( Misc.Alarm pDefalutSound )
		{
			if ( TaskManager.Manager.TaskList.HolidayTasks.Count != 0 ) 
			{
				// The first holiday's sound stands for all of them, since Sound gives every
				// holiday the same one.
				return ( (Abstract.Task.Date.Holiday)TaskManager.Manager.TaskList.HolidayTasks[0] ).Sound;
			}
			return pDefalutSound;
		}

		/// <summary> Tick، تیک زمان
		/// </summary>
		public void Tick ( global::Reminder.MainForm pWidget, DateTime now )
		{
			// The three groups are checked in this order, and each group marks its own due tasks
			// as Show.
			ReminderTasksTick( pWidget, now );
			HolidayTasksTick( pWidget, now );
			MyDateTimeTasks( pWidget, now );
		}

		/// <summary> ReminderTasksTick
		/// </summary>
		protected void ReminderTasksTick( global::Reminder.MainForm pWidget, DateTime now )
		{
			// All due reminders share one form, and only the first reminder's sound is started.
			IList reminderTasks = TaskManager.Manager.GetItems( taskList.ReminderTasks, now );

			if ( reminderTasks.Count > 0 ) 
			{
				( (Abstract.Task.Base)reminderTasks[0] ).Sound.Start();
				if ( reminderTasks.Count == 1 )
				{
					Ixnotec.AlarmAssembly.ShowManyMessagesForm messagesForm = new Ixnotec.AlarmAssembly.ShowManyMessagesForm( pWidget, reminderTasks, new global::Reminder.WindowHelper.Handler( pWidget.NewTask ), new global::Reminder.WindowHelper.Handler( pWidget.EditTask ) );
					messagesForm.Show();
				}
				else
				{
					Ixnotec.AlarmAssembly.ShowManyMessagesForm messagesForm = new Ixnotec.AlarmAssembly.ShowManyMessagesForm( pWidget, reminderTasks, new global::Reminder.WindowHelper.Handler( pWidget.NewTask ), new global::Reminder.WindowHelper.Handler( pWidget.EditTask ) );
					messagesForm.Show();
				}
			}
		}
		
		/// <summary> HolidayTasksTick تنظیمات تنبه وظایف تعطیلات
		/// </summary>
		protected void HolidayTasksTick ( global::Reminder.MainForm pWidget, DateTime now )
		{
			IList holidayTasks = TaskManager.Manager.GetItems( taskList.HolidayTasks, now );

            // Each due holiday starts its own sound and opens its own form.
            foreach (Abstract.Task.Date.Holiday holiday in holidayTasks)
			{
				holiday.Sound.Start();
				global::Reminder.ShowHolidayForm holidayForm = new global::Reminder.ShowHolidayForm( pWidget, holiday );
				holidayForm.Show();
			}
		}

		/// <summary> MyDateTimeTasks تنظیمات تنبه وظایف تاریخ من
		/// </summary>
		protected void MyDateTimeTasks ( global::Reminder.MainForm pWidget, DateTime now )
		{
			IList myDateTasks = TaskManager.Manager.GetItems( taskList.MyDateTasks, now );

            foreach (Abstract.Task.MyDateTime myDateTask in myDateTasks)
			{
				myDateTask.Sound.Start();
				global::Alarm.ShowMyDateForm myDateForm = new global::Alarm.ShowMyDateForm( pWidget, myDateTask );
				myDateForm.Show();
			}
		}
	}
}
