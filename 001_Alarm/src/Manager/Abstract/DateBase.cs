using System;
using System.Xml.Serialization;

namespace Manager.Abstract.Task
{
	/// <summary> DateBase، پایه‌ی تاریخ: when a task is due; a repeating date moves on to its
	/// next time with Next
	/// </summary>
	[XmlTypeAttribute(TypeName="datebase")]
	public abstract class DateBase : Class.State
	{
		/// <summary> تاریخ </summary>
		protected DateTime date;

		protected DateBase( DateTime pDate )
		{
			date = pDate;
		}

		/// <summary> Date، تاریخ </summary>
		[XmlElement( ElementName = "date" )]
		public DateTime Date
		{
			set
			{
				date = value;
				ItemChanged( null );
			}
			get
			{
				return date;
			}
		}

		/// <summary> IsTime، آیا زمان: due once its time has come </summary>
		public virtual bool IsTime( DateTime pTime )
		{
			return pTime >= date;
		}

		/// <summary> Next، بعدی: the first time after pTime this date comes again; a date that
		/// does not repeat stays where it is
		/// </summary>
		public virtual DateTime Next( DateTime pTime )
		{
			return date;
		}

		public override string ToString()
		{
			return date.ToString();
		}
	}
}
