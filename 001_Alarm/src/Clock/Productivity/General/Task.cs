/*
 * Serializable alarm parts and the view wrappers over tasks. BaseDate holds a date, raises a
 * parameter-changed notification when it is set, and leaves IsGoal to subclasses. BaseSound plays
 * wave files through PlaySoundPlayerTask. It keeps the returned player handle and subscribes to
 * the shared RegisterMessage, so a completion notice carrying this player's record number starts
 * the sound again. SelectSound plays a chosen file, and StandartSound plays one of three files
 * kept beside the executable. The view classes expose a task's fields as strings, and each returns
 * an empty string when the task is null.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using Clock.Productivity.General.Objects;
using BaseTask = Manager.Abstract.Task.Base;
using DayTask = Manager.Abstract.Task.Date.Holiday;
using NotifyTask = Manager.Abstract.Task.MyDateTime;
using SimpleTask = Manager.Abstract.Task.Date.DaysOfWeek;
using NotifyDate = Manager.Abstract.Task.Date.DateSet;

namespace Clock.Productivity.General
{
	/// <summary>
	/// Summary description for BaseDate.
	/// </summary>
	[XmlTypeAttribute(TypeName="basedate")]
	public abstract class BaseDate : Notify
	{
		#region field
		protected DateTime date;
		#endregion
		
		#region consructor
		public BaseDate():this(DateTime.Now)
		{
		}

		public BaseDate(DateTime date)
		{
			this.date = date;
		}
		#endregion
		
		#region Public property access method
		[XmlElementAttribute(ElementName="date")]
		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
				// Listeners learn of the new date through the inherited change notification, which
				// is passed no argument.
				OnParametrChanged(null);
			}
		}
		#endregion

		#region override method

		public override string ToString()
		{
			return "Date: "+date;
		}
		#endregion
		
		#region Public method
		/// <summary>
		/// Subclasses decide whether the given moment matches this date.
		/// </summary>
		public abstract bool IsGoal( DateTime dt );
		#endregion
	}

	/// <summary>
	/// Summary description for BaseSound.
	/// </summary>
	[XmlTypeAttribute(TypeName="basesound")]
	public abstract class BaseSound : Manager.Misc.Alarm
	{
		#region private field
		/// <summary>
		/// Holds the handle returned by StartPlay. An empty or null value means nothing is playing,
		/// and Stop resets it to empty.
		/// </summary>
		private string player = "";
		#endregion

		#region constructor
		protected BaseSound()
		{
		}
		#endregion

		#region abstract method
		public abstract void Play();

		public abstract override Object Clone();
		#endregion

		#region virtual method
		/// <summary>
		/// Starting the alarm simply plays its sound, so subclasses choose the file in Play.
		/// </summary>
		public override void Start()
		{
			this.Play();
		}

		public override void Stop()
		{
			if( player!=null && player!="" )
			{
				// The handler is detached before stopping, so a completion notice for this player
				// no longer restarts it.
				RegisterMessage.Control().PlaySuccessful -= new System.Media.PlaySoundPlayerTask.MethodInvoker(PlayEndHendler);
				System.Media.PlaySoundPlayerTask.StopPlay( player );
			}
			player = "";
		}

		protected virtual void PlaySound( string fileName, bool loop )
		{	
			// Stopping first drops any earlier subscription and playback, so repeated Play calls
			// leave one handler attached, not several.
			this.Stop();

			// A missing or empty file name plays nothing and leaves player empty, so later
			// completion notices are ignored.
			if( fileName != null && fileName != "" && System.IO.File.Exists( fileName ) ) 
			{
				RegisterMessage.Control().PlaySuccessful += new System.Media.PlaySoundPlayerTask.MethodInvoker(PlayEndHendler);
				player = System.Media.PlaySoundPlayerTask.StartPlay( fileName, loop );
			}
		}

		/// <summary>
		/// Receives the LParam of every successful MCI notice. The sound restarts only when that
		/// number equals the record number of this object's player, which keeps other playing
		/// sounds from restarting it.
		/// </summary>
		protected virtual void PlayEndHendler(object thread, object number)	
		{
			if( player!=null && player!="" )
			{
				if( System.Media.PlaySoundPlayerTask.GetPlayWaveRecord(player) == (int)number )
					this.Play();
			}
		}
		#endregion
	}

	/// <summary>
	/// Summary description for SelectSound.
	/// </summary>
	[XmlTypeAttribute(TypeName="selectsound")]
	public class SelectSound : BaseSound
	{
		#region private field
		private string fileName;
		#endregion

		#region constructor
		public SelectSound():this("")
		{
		}

		public SelectSound(string fileName)
		{
			this.fileName = fileName;
		}
		#endregion

		#region Public property access method
		[XmlElementAttribute(ElementName="filename")]
		public string FileName
		{
			get{ return fileName;}
			set{ fileName = value;}
		}
		#endregion

		#region override method
		public override void Play()
		{
			this.PlaySound( fileName, true );
		}

		public override Object Clone()
		{
			return new SelectSound( fileName );
		}
		#endregion
	}

	/// <summary>
	/// Summary description for StandartSound.
	/// </summary>
	[XmlTypeAttribute(TypeName="standartsound")]
	public class StandartSound : BaseSound
	{
		#region sound type
		[XmlTypeAttribute(TypeName="soundtype")]
		public enum SoundType
		{
			Ring = 1,
			Beep = 2,
			Tango = 3
		}
		#endregion

		#region field
		/// <summary>
		/// Ordered so that each index equals the SoundType value minus one: Ring 1 maps to ring.wav
		/// at index 0, and Tango 3 maps to tango.wav at index 2.
		/// </summary>
		public static readonly string[] Files = new string[]
		{
			System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Sound" + System.IO.Path.DirectorySeparatorChar + "ring.wav",
			System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Sound" + System.IO.Path.DirectorySeparatorChar + "beeper.wav",
			System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "Sound" + System.IO.Path.DirectorySeparatorChar + "tango.wav"
		};

		private SoundType type;
		#endregion

		#region constructor
		public StandartSound():this(SoundType.Ring)
		{
		}

		public StandartSound(SoundType type)
		{
			this.type = type;
		}
		#endregion

		#region Public property access method
		[XmlElementAttribute(ElementName="type")]
		public SoundType Type
		{
			get{ return type;}
			set{ type = value;}
		}
		#endregion

		#region override method
		public override void Play()
		{
			switch( type )
			{
				case SoundType.Beep:
					this.PlaySound( Files[1], true );
					return;
				case SoundType.Tango:
					this.PlaySound( Files[2], true );
					return;
				// Any value outside the enum, such as one read from XML, falls back to the ring
				// file.
				case SoundType.Ring:
				default:
					this.PlaySound( Files[0], true );
					return;
			}
		}

		public override Object Clone()
		{
			return new StandartSound( type );
		}
		#endregion
	}

	/// <summary>
	/// Summary description for BaseTaskView.
	/// </summary>
	public abstract class BaseTaskView
	{
		protected BaseTask task;

		public BaseTaskView(BaseTask task)
		{
			this.task = task;
		}

		public virtual BaseTask Task
		{
			get{ return task;}
		}

		public virtual string Message
		{
			get
			{
				if( task != null )
					return task.Message;
				return "";
			}
		}

		public virtual string Date
		{
			get
			{
				if( task != null )
					return task.Date.ToString();
				return "";
			}
		}
	}

	public class DayTaskView : BaseTaskView
	{
		public DayTaskView(DayTask task):base(task)
		{
		}

		public string Day
		{
			get
			{
				if( task != null )
					return task.Date.Date.Day.ToString();
				return "";
			}
		}

		public string Month
		{
			get
			{
				// Months run 1 to 12 while MonthNames starts at 0, so March (3) reads index 2. A
				// new DateTimeFormatInfo uses invariant names, giving "March".
				if( task != null )
					return new DateTimeFormatInfo().MonthNames[task.Date.Date.Month - 1];
				return "";
			}
		}
	}

	public class NotifyTaskView : BaseTaskView
	{
		private int number;

		public NotifyTaskView(int number, NotifyTask task):base(task)
		{
			this.number = number;
		}

		public virtual string Number
		{
			get
			{
				if( task != null )
					return number.ToString();
				return "";
			}
		}

		public override string Date
		{
			get
			{
				// Formats with the US culture, for example 5 March becomes "March 05", whatever
				// the machine's culture.
				if( task != null )
					return task.Date.Date.ToString("MMMM dd", new CultureInfo("en-US"));
				return "";
			}
		}

		public virtual string Event
		{
			get{ return Message;}
		}

		public virtual string Notify
		{
			get
			{
				// The cast goes through object, so it is checked only at run time and throws if
				// the task's Date is not a DateSet.
				if( task != null )
					return ((NotifyDate)(object)task.Date).NotifyBefore.ToString();
				return "";
			}
		}
	}

	public class SimpleTaskView : BaseTaskView
	{
		public SimpleTaskView(SimpleTask task):base(task)
		{
		}
	}

}
