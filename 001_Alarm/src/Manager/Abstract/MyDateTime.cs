using System; // DateTime
using System.Xml.Serialization; // XmlTypeAttribute

using Manager.Misc; // Alarm
using Manager.Class; // EventHandler, ChangedEventArgs
using Manager.Abstract.Task; // Base, TaskState
using Manager.Abstract.Task.Date;
using Manager.Abstract;


namespace Manager.Abstract
{
	namespace Task
	{

		/// <summary> MyDateTask،وظیفه من و تاریخ
		/// <para>وظایفی که اطلاعاتی که از طرف کاربر ارایه می شوند - تاریخ مخصوص - فعال و غیر فعال</para>
		/// </summary>
		[XmlTypeAttribute(TypeName="mydatetask")] 
		public class MyDateTime : Base
		{
			/// <summary> Notes، یادداشت ها
			/// </summary>
			string notes;

			/// <summary> سازنده MyTask،وظیفه من
			/// </summary>
			public MyDateTime( ) : this( "", "" )
			{
			}
			/// <summary> سازنده MyTask،وظیفه من
			/// </summary>
			public MyDateTime( string pMessage, string pNotes ) : this( pMessage, pNotes, new DateSet( ) )
			{
			}
            			
			/// <summary> سازنده MyTask،وظیفه من
			/// </summary>
			public MyDateTime( string pMessage, string pNotes, DateSet pDate ) : this( pMessage, pNotes, pDate, new Simple( ) )
			{
			}

			/// <summary> سازنده MyTask،وظیفه من
			/// </summary>
			public MyDateTime( string pMessage, string pNotes, DateSet pDate, Misc.Alarm pSound ) : this( pMessage, pNotes, pDate, pSound, TaskState.Active )
			{
			}

			/// <summary> سازنده MyTask،وظیفه من
			/// </summary>
			public MyDateTime( string pMessage, string pNotes, DateSet pDate, Misc.Alarm pSound, TaskState state ) : base( pMessage, pDate, pSound, state )
			{
				// Notes are the only state added here; message, date, sound and state belong to
				// Base.
				notes = pNotes;
			}

			/// <summary> Notes،یادداشت ها
			/// </summary>
			[XmlElement( ElementName = "notes" )]
			public string Notes 
			{
				// The setter raises a change so that note edits are saved like any other task
				// field.
				set 
				{
					notes = value;
					ItemChanged( null );
				}
				get 
				{
					return notes;
				}
			}
            			
			/// <summary> ChangeState، تغییر وضعیت
			/// </summary>
			override protected void ChangeState( TaskState pTaskState )
			{
				// A dated task never keeps Close. Closing it makes it Passive, so it will not fire
				// again until it is reactivated.
				if ( pTaskState == TaskState.Close ) 
				{
					base.ChangeState( TaskState.Passive );
				}
				else
				{
					// Every other state, Delete included, goes to Base unchanged.
					base.ChangeState( pTaskState );
				}
			}

			/// <summary> ToString، نمایش به صورت رشته
			/// </summary>
			public override string ToString()
			{
				return "MyDateTask - Message:" + message +
					" Date:" + date + " State:" + taskState;
			}	
		}
	}
}
