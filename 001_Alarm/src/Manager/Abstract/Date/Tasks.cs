using System;
using System.Xml.Serialization;

using Manager.Misc;

namespace Manager.Abstract.Task.Date
{
	/// <summary> DaysOfWeek، یادآوری: a reminder with its message, date and sound; a repeating
	/// one moves on to its next time when its window closes, any other closed one is deleted
	/// </summary>
	[XmlTypeAttribute(TypeName="remindertask")]
	public class DaysOfWeek : Base
	{
		public DaysOfWeek() : this( "", new DateSet(), new Simple() )
		{
		}

		public DaysOfWeek( string pMessage, DateBase pDate, Misc.Alarm pSound ) : base( pMessage, pDate, pSound, TaskState.Active )
		{
		}

		override protected void ChangeState( TaskState pTaskState )
		{
			DateTime next = date.Next( DateTime.Now );
			if ( pTaskState == TaskState.Close && next != date.Date && next > DateTime.Now )
			{
				date.Date = next;
				pTaskState = TaskState.Active;
			}
			else if ( pTaskState == TaskState.Close )
			{
				pTaskState = TaskState.Delete;
			}
			base.ChangeState( pTaskState );
		}
	}

	/// <summary> Holiday، تعطیل: a day of the year; when its window closes it waits for the
	/// same day next year
	/// </summary>
	[XmlTypeAttribute(TypeName="holidaytask")]
	public class Holiday : Base
	{
		public Holiday() : this( "", new DateSet( DateTime.Today ), new Simple() )
		{
		}

		public Holiday( string pMessage, DateBase pDate, Misc.Alarm pSound ) : base( pMessage, pDate, pSound, TaskState.Active )
		{
		}

		override protected void ChangeState( TaskState pTaskState )
		{
			if ( pTaskState == TaskState.Close )
			{
				while ( date.Date <= DateTime.Now )
				{
					date.Date = date.Date.AddYears( 1 );
				}
				pTaskState = TaskState.Active;
			}
			base.ChangeState( pTaskState );
		}
	}
}
