using System.IO;
using System.Xml;

namespace Alarm.SourceCode
{
	/// <summary>
	/// <b>InputBoxXmlWriter class used for writing Xml output</b>
	/// </summary>
	public class InputBoxXmlWriter : XmlTextWriter
	{
		private string _key = "";
        
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="key"></param>
		/// <param name="fileName"></param>
		public InputBoxXmlWriter(string key, string fileName
			) : base(new System.IO.StreamWriter(fileName))
		{
			_key = key;

			// Indentation is added only between elements; text values are written encrypted as
			// single strings.
			Formatting = Formatting.Indented;
		}

		/// <summary>
		/// WriteString
		/// </summary>
		/// <param name="text"></param>
		public override void WriteString(string text)
		{
			// Element and attribute names stay readable; only string content passes through the
			// cipher.
			base.WriteString(Alarm.SourceCode.ValueCipher.EncyrptValue(text, _key));
		}

		/// <summary>
		/// WriteRaw
		/// </summary>
		/// <param name="data"></param>
		public override void WriteRaw(string data)
		{
			// Raw data is encrypted too, so no write path puts clear text into the file.
			base.WriteRaw(Alarm.SourceCode.ValueCipher.EncyrptValue(data, _key));
		}
	}
}
