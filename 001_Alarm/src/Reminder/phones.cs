namespace Reminder {
	using System.Collections;
	using System.IO;
	using Alarm.SourceCode;

	/// <summary> The phone list, kept in phones.xml beside the settings file. </summary>
	public class PhoneList {
		private static PhoneList manager;
		private ContactList contacts;

		public event WindowHelper.Handler ChangedEvent;

		protected PhoneList() {
			contacts = (ContactList)Clock.Productivity.XmlObjectIO.ReadObject(FileName, typeof(ContactList));
			if (contacts == null) {
				contacts = new ContactList();
			}
			if (contacts.Contacts == null) {
				contacts.Contacts = new ArrayList();
			}
		}

		public static PhoneList Manager {
			get {
				if (manager == null) {
					manager = new PhoneList();
				}
				return manager;
			}
		}

		public static string FileName {
			get { return Path.Combine(Path.GetDirectoryName(global::Manager.Program.SettingsPath), "phones.xml"); }
		}

		public IList List {
			get { return contacts.Contacts; }
		}

		/// <summary> Saves the list and tells its users. </summary>
		public void Save() {
			Clock.Productivity.XmlObjectIO.WriteObject(FileName, typeof(ContactList), contacts);
			if (ChangedEvent != null) {
				ChangedEvent(this, null);
			}
		}
	}
}
