/*
 * Holds contacts for XML serialization: the root element is contactlist, and each Contact in the
 * list is written and read as a contact element.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Alarm.SourceCode
{
    [XmlRootAttribute("contactlist", IsNullable=false)] 
    public class ContactList
    {
        private ArrayList _Contacts;

        [XmlElementAttribute("contact",typeof(Contact))]
        public ArrayList Contacts 
        {
            get
            {
                return _Contacts;
            }
            set
            {
                _Contacts = value;
            }
        }
    }
}
