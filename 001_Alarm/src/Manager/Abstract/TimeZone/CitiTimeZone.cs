using System; // DateTime
using System.Xml.Serialization; // XmlTypeAttribute

using Manager.Abstract.TimeZone;

namespace Manager.Abstract.TimeZone
{
	/// <summary> CitiTimeZone، شهرها در منطقه ی زمانی
	/// <para>نمایش شهر های در منطقه ی زمانی جهانی</para>
	/// </summary>
	[XmlTypeAttribute(TypeName="towntimezone")] 
	public class CitiTimeZone
	{
		/// <summary> CityName، اسم شهر
		/// </summary>
		private string cityName;
		/// <summary> CityIndex، شاخص شهر
		/// </summary>
		private int cityIndex;
		/// <summary> CityTimeZone، منطقه ی زمانی شهر
		/// </summary>
		private TimeZone cityTimeZone;

		/// <summary> سازنده
		/// </summary>
		public CitiTimeZone() : base()
		{
		}
		/// <summary> CityName، اسم شهر
		/// </summary>
		[XmlElement(ElementName="cityname")] 
		public string CityName
		{
			// Plain name; ToString returns it, so it is what lists display.
			get 
			{
				return cityName;
			}
			set 
			{
				cityName = value;
			}
		}
		/// <summary> CityIndex، شاخص شهر
		/// </summary>
		[XmlElement( ElementName="index")]
		public int TimeZoneIndex
		{
			set 
			{
				// Setting the index also looks up the zone. XML deserializing goes through here,
				// so a loaded city has its zone set.
				cityIndex = value;
				cityTimeZone = TimeZone.GetTimeZone(cityIndex);
			}
			get 
			{
				return cityIndex;
			} 
		}
		/// <summary> CityTimeZone، زمانبندی شهری
		/// </summary>
		[XmlIgnoreAttribute()]
		public TimeZone TimeZone
		{
			// Not serialized; it is rebuilt from the index when the index is set.
			get 
			{
				return cityTimeZone;
			}
		}
		/// <summary> سازنده CityName، اسم شهر CityIndex
		/// </summary>
		public CitiTimeZone(string fileName, int fileIndex) : base()
		{
			cityName = fileName;
			cityIndex = fileIndex;
			// Same lookup as the TimeZoneIndex setter; both must stay in step.
			cityTimeZone = TimeZone.GetTimeZone(fileIndex);
		}
		/// <summary> ToString،تبدیل به رشته
		/// </summary>
		public override string ToString()
		{
			return cityName;
		}
	}

}
