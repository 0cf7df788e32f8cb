using System; // DateTime
using System.Collections; // IList
using Manager.Class; // EvenetHander, EventArgs
using Manager.Abstract.Task; // TaskState


namespace Manager.Abstract
{
	namespace Task
	{

		/// <summary> TaskList،فهرست وظیفه
		/// </summary>
		public class List : Class.State
		{
			/// <summary> ArrayList،لیست آرایش
			/// </summary>
			protected ArrayList tasks;

			/// <summary> سازنده
			/// </summary>
			public List() : base( )
			{
				tasks = new ArrayList( );
			}
		
			/// <summary> ReminderTasks۔
			/// </summary>
			public IList ReminderTasks
			{
				set
				{
					// The setters of the typed lists only add. They never clear, so calling them
					// one after another merges all kinds into one list.
					Set( value );
				}
				get
				{
					// Filters by runtime type, so a subclass of the given type counts too.
					return Get( typeof( Date.DaysOfWeek ) );
				}
			}
			
			/// <summary> HolidayTasks۔
			/// </summary>
			public IList HolidayTasks
			{
				set
				{
					Set( value );
				}
				get
				{
					return Get( typeof( Date.Holiday ) );
				}
			}
			
			/// <summary> MyDateTasks۔
			/// </summary>
			public IList MyDateTasks
			{
				set
				{
					Set( value );
				}
				get
				{
					return Get( typeof( MyDateTime ) );
				}
			}

			/// <summary> Tasks۔
			/// </summary>
			public IList Tasks
			{
				set
				{
					// A null value leaves the list as it is, not cleared.
					if ( value != null ) 
					{
						// The tasks dropped here stop reaching this list, as in Remove.
						foreach( Task.Base baseTask in tasks )
						{
							baseTask.ChangedEvent -= new EventHandler( this.ItemChanged );
						}
						tasks.Clear();
						Set( value );
						// The argument is a fresh copy of the list, not the list itself.
						ItemChanged( Tasks );
					}
				}
				get
				{
					// Returns a shallow copy, so callers can loop over it while tasks are removed,
					// for example on Delete.
					return (IList)tasks.Clone( );
				}
			}

			/// <summary> Add Tasks، اضافه کردن وظایف
			/// </summary>
			public void Add( Task.Base pBaseTask )
			{
				// Nulls and duplicates are ignored, so the same task object is never subscribed
				// twice.
				if ( pBaseTask != null && !tasks.Contains( pBaseTask ) ) 
				{
					pBaseTask.ChangedEvent += new EventHandler( this.ItemChanged );
					tasks.Add( pBaseTask );
					ItemChanged( Tasks );
				}
			}
			
			/// <summary> Set، گذاشتن
			/// </summary>
			public void Set( ICollection pTasks )
			{
				if ( pTasks != null )
				{
                    // BeginEdit groups the many Add calls; MakeValid ends the group with one
                    // change.
                    BeginEdit();
					foreach( Task.Base baseTask in pTasks )
					{
						Add( baseTask );
					}
                    MakeValid();
				}
			}

			/// <summary> Remove، حذف کردن
			/// </summary>
			public void Remove( Task.Base pBaseTask )
			{
				if ( pBaseTask != null && tasks.Contains( pBaseTask ) ) 
				{
					// Unsubscribe before removing, so a dropped task no longer reaches this list.
					pBaseTask.ChangedEvent -= new EventHandler( this.ItemChanged );
					tasks.Remove( pBaseTask );
					ItemChanged( Tasks );

				}
			}

			/// <summary> Get، دریافت کردن
			/// </summary>
			public IList Get( TaskState pTaskState )
			{
				return Get( Tasks, pTaskState );
			}

			/// <summary> Get، دریافت کردن
			/// </summary>
			public IList Get( IList pTasks, TaskState pTaskState )
			{
				ArrayList tempTasks = new ArrayList();
				foreach( Task.Base baseTask in pTasks )
				{
					// This is a bitwise test. Show (7) matches an Active query, and Passive (0)
					// never matches any query.
					if ( ( ( pTaskState & baseTask.State ) != 0 ) )
					{
						tempTasks.Add( baseTask );
					}
				}
				return tempTasks;
			}

            /// <summary> Get، دریافت کردن
			/// </summary>
            public IList Get( Type pType )
            {
                ArrayList reminderTasks = new ArrayList();
                foreach (Task.Base baseTask in Tasks)
                {
                    if ( pType.IsInstanceOfType( baseTask ) )
                    {
                        reminderTasks.Add(baseTask);
                    }
                }
                return reminderTasks;
            }

			/// <summary> ItemChanged تغییر داده شده
			/// </summary>
			protected void ItemChanged( object sender , object e )
			{
				// A task set to Delete removes itself through this handler; any other change is
				// sent on as a change of the whole list.
				if ( ((Task.Base)sender).State == TaskState.Delete ) 
				{
					Remove( ( Task.Base )sender );
				}
				else
				{
					ItemChanged( Tasks );
				}
			}

			/// <summary> MakeValid شناسایی
			/// </summary>
			public override void MakeValid()
			{
				// Always raises one change after a batch, even if nothing was added.
				base.MakeValid ();
				ItemChanged( Tasks );
			}
		}
	}
}
