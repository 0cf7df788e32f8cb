using System; // DateTime
using System.Collections; //ArrayList
using System.Xml.Serialization; // XmlTypeAttribute
using Manager.Class; // EventHandler, ChangedEventArgs

namespace Manager.Abstract
{
	
	/// <summary> Daysofweek، روزهای هفته
	/// </summary>
	[XmlTypeAttribute(TypeName="daysofweek")] 
	[Flags]
	public enum DaysOfWeek
	{
		/// <summary> شنبه </summary>
		Saturday = 64,
		/// <summary> جمعه </summary>
		Friday = 32,
		/// <summary> پنجشنبه </summary>
		Thursday = 16,
		/// <summary> چهارشنبه </summary>
		Wednesday = 8,
		/// <summary> سه شنبه </summary>
		Tuesday = 4,
		/// <summary> دوشنبه </summary>
		Monday = 2,
		/// <summary> یک شنبه </summary>
		Sunday = 1
	}; 

	/// <summary> HolidayList، فهرست تعطیلات
	/// </summary>
	public enum HolidayList
	{
		/// <summary> امروز </summary>
		Today = 1,
		/// <summary> ماه </summary>
		Month = 2,
		/// <summary> همه </summary>
		All = 3
	};
}
