using System; // DateTime

using Manager.Class; // EventHandler, ChangedEventArgs
using Manager.Abstract; // DaysOfWeek
using Manager.Misc; // Alarm
using Manager.Abstract.Task; // DateBase
using System.Xml.Serialization; //XmlSerializable
using Manager.Abstract.Task.Date; // DateSet, Daily, Random, Monthly, Weekly

namespace Manager.Abstract
{
	namespace Task
	{

		/// <summary> TaskState وضعیت وظیفه
		/// </summary>
		[Flags]
		public enum TaskState 
		{
			/// <summary> نمایان </summary>
			Show = 7,
			/// <summary> حذف </summary>
			Delete = 4,
			/// <summary> بستن </summary>
			Close = 2,
			/// <summary> فعال </summary>
			Active = 1,
			/// <summary> نا فعال </summary>
			Passive = 0,
			/// <summary> ویرایش </summary>
			Edit = 8,
			/// <summary> تعویق </summary>
			Putoff = 16
		};

		/// <summary> BaseTask پایه‌ی وظیفه
		/// </summary>
		[XmlTypeAttribute(TypeName="basetask")] 
		public abstract class Base : Class.State
		{
			/// <summary> پیغام
			/// </summary>
			protected string message;
			/// <summary> حالت
			/// </summary>
			protected TaskState taskState;
			/// <summary> تاریخ
			/// </summary>
			protected DateBase date;
			/// <summary> صدا
			/// </summary>
			protected Misc.Alarm sound;

			/// <summary> سازنده 
			/// </summary>
			public Base( string pMessage, DateBase pDate, Misc.Alarm pSound, TaskState pTaskState ) : base()
			{
				// The date is stored before subscribing, so a null pDate throws here.
				date = pDate;
				// Changes inside the date object are passed on as a change of this task.
				date.ChangedEvent += new EventHandler( this.ItemChanged );
				message = pMessage;
				sound = pSound;
				taskState = pTaskState;
			}

			/// <summary> Message، پیغام
			/// </summary>
			[XmlElement( ElementName = "message" )]
			public string Message 
			{
				// Each setter raises ItemChanged, so the owning list and the saved file follow
				// every edit.
				set 
				{
					message = value;
					ItemChanged( null );
				}
				get 
				{
					return message;
				}
			}

			/// <summary> Date،تاریخ
			/// </summary>
			[XmlElementAttribute(Type=typeof(DateSet))]
			[XmlElementAttribute(Type=typeof(Daily))]
			[XmlElementAttribute(Type=typeof(Manager.Abstract.Task.Date.Random))]
			[XmlElementAttribute(Type=typeof(Monthly))]
			[XmlElementAttribute(Type=typeof(Weekly))]
			public DateBase Date
			{
				set 
				{
					// Unhook the old date first; otherwise edits to a date no longer in use would
					// still mark this task as changed.
					date.ChangedEvent -= new EventHandler( this.ItemChanged );
					date = value;
					ItemChanged( null );
					// Subscribing after the swap means a null value throws only after the field
					// has already been replaced.
					date.ChangedEvent += new EventHandler( this.ItemChanged );
				}
				get 
				{
					return date;
				}
			}

			/// <summary> Sound، صدا
			/// </summary>
			[XmlElement(Type=typeof(Simple))]
			[XmlElement(Type=typeof(Clock.Productivity.General.StandartSound))]
			[XmlElement(Type=typeof(Clock.Productivity.General.SelectSound))]
			public Misc.Alarm Sound 
			{
				set 
				{
					// The old sound is stopped before it is dropped, so a playing alarm never
					// keeps sounding without an owner.
					sound.Stop();
					sound = value;
					ItemChanged( null );
				}
				get 
				{
					return sound;
				}
			}

			/// <summary> TaskState،وضعیت وظیفه
			/// </summary>
			[XmlIgnoreAttribute()]
			public TaskState State
			{
				// Routed through the virtual ChangeState so subclasses can remap states, as
				// MyDateTime does for Close.
				set
				{
					ChangeState(value);
				}
				get
				{
					return GetState();
				}
			}

			/// <summary> GetState، دسترسی به وضعیت
			/// </summary>
			virtual protected TaskState GetState( )
			{
				return taskState;
			}

			/// <summary> ChangeState، تغییر وضعیت
			/// </summary>
			virtual protected void ChangeState( TaskState pTaskState )
			{
				// Show is 7, which is Active, Close and Delete together. Only an exact move away
				// from Show stops the sound.
				if ( taskState == TaskState.Show && pTaskState != TaskState.Show )
				{
					sound.Stop();
				}
				taskState = pTaskState;
				ItemChanged( null );
			}

			/// <summary> ItemChanged، تغییر داده شده
			/// </summary>
			protected void ItemChanged( object sender, object e)
			{
				// Adapter with the event signature; it ignores sender and args and raises this
				// task's own change.
				ItemChanged( null );
			}
 			
			/// <summary> IsTime، آیا زمان خاصی
			/// </summary>
			virtual public bool IsTime( DateTime pTime )
			{
				// A task fires only while exactly Active. Once it is Show, Close or Passive, it
				// stays silent even when the date matches.
				return ( taskState == TaskState.Active && date.IsTime( pTime ) );
			}

			/// <summary> ToString، نمایش به صورت رشته
			/// </summary>
			public override string ToString()
			{
				return "State:" + taskState + "Message:" + message +
					" Date:" + date;
			}	

			/// <summary> MakeValid، معتبر کردن
			/// </summary>
			public override  void MakeValid( )
			{
				// Ends a batch edit and still raises a change, so listeners hear of it at least
				// once.
				base.MakeValid();
				ItemChanged( null );
			}
		}
	}
}
