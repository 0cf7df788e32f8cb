using System.Xml.Serialization;

namespace Alarm.SourceCode
{
    /// <summary>
    /// <b>Contact: one entry of the phone list</b>
    /// </summary>
    [XmlTypeAttribute("contact")]
    public class Contact
    {
        [XmlElementAttribute("name")]
        public string Name { get; set; }

        [XmlElementAttribute("lastname")]
        public string LastName { get; set; }

        [XmlElementAttribute("officephone")]
        public string OfficePhone { get; set; }
    }
}
