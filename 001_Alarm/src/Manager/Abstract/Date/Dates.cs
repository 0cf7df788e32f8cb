using System;
using System.Xml.Serialization;

namespace Manager.Abstract.Task.Date
{
	/// <summary> DateSet، تاریخ معین: a set day and time, due NotifyBefore days early
	/// </summary>
	[XmlTypeAttribute(TypeName="dateset")]
	public class DateSet : DateBase
	{
		/// <summary> روزهای قبل </summary>
		protected int notifyBefore;

		public DateSet() : this( DateTime.Now )
		{
		}

		public DateSet( DateTime pDate ) : base( pDate )
		{
		}

		/// <summary> NotifyBefore، چند روز قبل </summary>
		[XmlElement( ElementName = "notifybefore" )]
		public int NotifyBefore
		{
			set
			{
				notifyBefore = value;
				ItemChanged( null );
			}
			get
			{
				return notifyBefore;
			}
		}

		public override bool IsTime( DateTime pTime )
		{
			return pTime >= date.AddDays( -notifyBefore );
		}
	}

	/// <summary> Daily، روزانه: every day at the time of Date
	/// </summary>
	[XmlTypeAttribute(TypeName="daily")]
	public class Daily : DateSet
	{
		public Daily() : this( DateTime.Now )
		{
		}

		public Daily( DateTime pDate ) : base( pDate )
		{
		}

		public override DateTime Next( DateTime pTime )
		{
			DateTime next = date;
			while ( next <= pTime )
			{
				next = next.AddDays( 1 );
			}
			return next;
		}
	}

	/// <summary> Weekly، هفتگی: on the checked days of the week at the time of Date
	/// </summary>
	[XmlTypeAttribute(TypeName="weekly")]
	public class Weekly : DateSet
	{
		private Abstract.DaysOfWeek daysOfWeek;

		public Weekly() : this( DateTime.Now, Abstract.DaysOfWeek.Sunday )
		{
		}

		public Weekly( DateTime pDate, Abstract.DaysOfWeek pDaysOfWeek ) : base( pDate )
		{
			daysOfWeek = pDaysOfWeek;
		}

		/// <summary> DaysOfWeek، روزهای هفته </summary>
		[XmlElement( ElementName = "daysofweek" )]
		public Abstract.DaysOfWeek DaysOfWeek
		{
			set
			{
				daysOfWeek = value;
				ItemChanged( null );
			}
			get
			{
				return daysOfWeek;
			}
		}

		/// <summary> IsOn، آیا روز: Sunday is bit 1, Monday 2, ... Saturday 64 </summary>
		public bool IsOn( DateTime pDay )
		{
			return ( (int)daysOfWeek & ( 1 << (int)pDay.DayOfWeek ) ) != 0;
		}

		public override bool IsTime( DateTime pTime )
		{
			return pTime >= Next( date.AddTicks( -1 ) );
		}

		public override DateTime Next( DateTime pTime )
		{
			DateTime next = date;
			// Seven days on from a checked day always meet one again; with no day checked it stops.
			for ( int day = 0; day < 8 && daysOfWeek != 0 && ( next <= pTime || !IsOn( next ) ); day++ )
			{
				next = next <= pTime ? pTime.Date.AddDays( 1 ) + date.TimeOfDay : next.AddDays( 1 );
			}
			return next;
		}
	}

	/// <summary> Monthly، ماهانه: every month on the day and time of Date
	/// </summary>
	[XmlTypeAttribute(TypeName="monthly")]
	public class Monthly : DateSet
	{
		public Monthly() : this( DateTime.Now )
		{
		}

		public Monthly( DateTime pDate ) : base( pDate )
		{
		}

		public override DateTime Next( DateTime pTime )
		{
			DateTime next = date;
			for ( int month = 1; next <= pTime; month++ )
			{
				next = date.AddMonths( month );
			}
			return next;
		}
	}

	/// <summary> Random، تصادفی: once a day at a time chosen by chance
	/// </summary>
	[XmlTypeAttribute(TypeName="random")]
	public class Random : DateSet
	{
		private static System.Random chance = new System.Random();

		public Random() : this( DateTime.Now )
		{
		}

		public Random( DateTime pDate ) : base( pDate )
		{
		}

		public override DateTime Next( DateTime pTime )
		{
			return pTime.Date.AddDays( 1 ).AddMinutes( chance.Next( 24 * 60 ) );
		}
	}
}
