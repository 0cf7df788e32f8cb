using System.Xml.Serialization;

namespace Manager
{
	/// <summary> Smoothing، نرمی رسم
	/// </summary>
	public enum Smoothing
	{
		/// <summary> نرم </summary>
		Smooth = 0,
		/// <summary> معمولی </summary>
		Normal = 1
	};
}

namespace Manager.Classes
{
	/// <summary> HideFileState، وضعیت پنهان بودن فایل
	/// </summary>
	[XmlTypeAttribute(TypeName="hidefilestate")]
	public enum HideFileState
	{
		/// <summary> پنهان </summary>
		Hide = 1,
		/// <summary> نمایان </summary>
		Show = 2
	};
}
