using System.Xml.Serialization;

namespace Manager.Existing_Objects 
{
	/// <summary>
	/// OptionForSave، گزینه برای ذخیره سازی
	/// </summary>
	[XmlTypeAttribute(TypeName="optionforsave")] 
	public class OptionForSave
	{
		// Note that the declaration order is important as they are serialized from top to botton

		/// <summary> KeyValue، مقدار - کلید
		/// </summary>
		private string key;
		/// <summary> KeyValue، بهای کلید
		/// </summary>
		private string val;

        /// <summary> Key، کلید
		/// </summary>
		[XmlAttribute(AttributeName="name")] 
		public string Key
		{
			// Written as the "name" attribute; attributes keep a fixed order in the output.
			get 
			{
				return key;
			}
			set 
			{
				key = value;
			}
		}
		/// <summary> Value،بهای
		/// </summary>
		[XmlAttribute(AttributeName="value")] 
		public string Value
		{
			// Written as the "value" attribute. A null value leaves the attribute out.
			get 
			{
				return val;
			}
			set 
			{
				val = value;
			}
		}
	}
}
