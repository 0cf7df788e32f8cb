using System.IO;
using System.Xml;

namespace Alarm.SourceCode
{    
    /// <summary>
    /// <b>InputBoxXml class used for reading Xml input</b>
    /// </summary>
    public class InputBoxXml : System.Xml.XmlTextReader
    {
        private string _key = "";
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key"></param>
        /// <param name="fileName"></param>
        public InputBoxXml(string key, string fileName
            ): base(new System.IO.StreamReader(fileName))
        {
            _key = key;
        }

        /// <summary>
        /// ReadString
        /// </summary>
        /// <returns></returns>
        public override string ReadString()
        {
            // Every text value read is decrypted with _key, which must equal the key used when the
            // file was written.
            return Alarm.SourceCode.ValueCipher.DecryptValue(base.ReadString(), _key);
        }
    }
}
