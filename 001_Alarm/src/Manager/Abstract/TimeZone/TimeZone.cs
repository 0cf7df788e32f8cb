using System;
using System.Collections.ObjectModel;

namespace Manager.Abstract.TimeZone
{
	/// <summary> TimeZone، منطقه‌ی زمانی: one of the system's time zones, by its index in
	/// the system's list
	/// </summary>
	public class TimeZone
	{
		private TimeZoneInfo zone;

		protected TimeZone( TimeZoneInfo pZone )
		{
			zone = pZone;
		}

		/// <summary> Zones، مناطق </summary>
		public static ReadOnlyCollection<TimeZoneInfo> Zones
		{
			get { return TimeZoneInfo.GetSystemTimeZones(); }
		}

		/// <summary> GetTimeZone، منطقه با شاخص: an index outside the list gives UTC </summary>
		public static TimeZone GetTimeZone( int pIndex )
		{
			return new TimeZone( pIndex >= 0 && pIndex < Zones.Count ? Zones[pIndex] : TimeZoneInfo.Utc );
		}

		/// <summary> ToLocalTime، زمان محلی: the time in this zone of a UTC time </summary>
		public DateTime ToLocalTime( DateTime pUniversal )
		{
			return TimeZoneInfo.ConvertTimeFromUtc( DateTime.SpecifyKind( pUniversal, DateTimeKind.Utc ), zone );
		}

		public override string ToString()
		{
			return zone.Id;
		}
	}
}
