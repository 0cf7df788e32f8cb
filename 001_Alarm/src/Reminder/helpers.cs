namespace Reminder {
	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;

	using City = global::Manager.Abstract.TimeZone.CitiTimeZone;
	using Zone = global::Manager.Abstract.TimeZone.TimeZone;

	/// <summary> Window and help helper: prepares forms, shows help topics, and does in Windows
	/// Forms what the tray menu asked of user32. </summary>
	public class WindowHelper {
		public delegate void Handler(object by, object on);

		/// <summary> Puts a new form in the current language, and lets F1 on its controls reach
		/// the form's help, as Windows passes it on (Mono does not). </summary>
		public static void PrepareForm(Form form) {
			if (form is global::@bool.ILanguageWindow) {
				((global::@bool.ILanguageWindow)form).ChangeLanguage(form, null);
			} else {
				Globalization.Relabel(form);
			}
			passHelp(form, form);
		}

		private static void passHelp(Control parent, Form form) {
			foreach (Control control in parent.Controls) {
				control.HelpRequested += delegate(object by, HelpEventArgs on) {
					typeof(Control).GetMethod("OnHelpRequested", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] {on});
				};
				passHelp(control, form);
			}
		}

		/// <summary> The help file beside the program. </summary>
		public static string HelpFile = Path.Combine(Application.StartupPath, "Reminder.chm");

		/// <summary> Shows a topic of the help file; without the file it says which topic was asked. </summary>
		public static void ShowHelp(Form form, string topic) {
			if (File.Exists(HelpFile)) {
				Help.ShowHelp(form, HelpFile, HelpNavigator.Topic, topic + ".htm");
			} else {
				MessageBox.Show(form, "Help: " + topic.Replace('_', ' '), form.Text);
			}
		}

		/// <summary> SetForegroundWindow: activates the window. </summary>
		public static void SetForegroundWindow(uint window) {
			Form form = Control.FromHandle(new IntPtr(window)) as Form;
			if (form != null) {
				form.Activate();
			}
		}

		/// <summary> TrackPopupMenu: shows the window's context menu with that handle at a screen point,
		/// once (under Mono every menu's handle is 0: the first the window declares, its tray menu), from
		/// the message loop after the caller's next lines, as Windows runs the chosen item after the call. </summary>
		public static void TrackPopupMenu(uint menu, uint flags, int x, int y, uint window, uint rect) {
			Control owner = Control.FromHandle(new IntPtr(window));
			foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) {
				ContextMenu contextMenu = field.GetValue(owner) as ContextMenu;
				if (contextMenu != null && (uint)contextMenu.Handle.ToInt32() == menu) {
					owner.BeginInvoke((MethodInvoker)delegate { contextMenu.Show(owner, owner.PointToClient(new Point(x, y))); });
					return;
				}
			}
		}

		/// <summary> PostMessage: only WM_NULL is posted, to wake the window after its menu; a
		/// Windows Forms menu needs no such wake. </summary>
		public static void PostMessage(uint window, uint message, int wParam, int lParam) {
		}
	}

	/// <summary> The cities of the world clocks, kept in cities.xml beside the settings file.
	/// Until a list is kept, every time zone of the system is a city, named by the last part of
	/// the zone's name. </summary>
	public class TimeZoneList {
		private static TimeZoneList manager;
		private System.Collections.ArrayList list;

		public event WindowHelper.Handler ChangedEvent;

		protected TimeZoneList() {
			City[] cities = (City[])
				global::Clock.Productivity.XmlObjectIO.ReadObject(FileName, typeof(City[]));
			if (cities == null) {
				cities = Zones(true);
			}
			list = new System.Collections.ArrayList(cities);
		}

		/// <summary> One city for each zone of the system, sorted by name; named by the zone's
		/// whole name or by its last part. </summary>
		public static City[] Zones(bool lastPart) {
			int count = Zone.Zones.Count;
			string[] names = new string[count];
			City[] cities = new City[count];
			for (int index = 0; index < count; index++) {
				names[index] = Zone.Zones[index].Id;
				if (lastPart) {
					names[index] = names[index].Substring(names[index].LastIndexOf('/') + 1).Replace('_', ' ');
				}
				cities[index] = new City(names[index], index);
			}
			Array.Sort(names, cities, StringComparer.OrdinalIgnoreCase);
			return cities;
		}

		public static TimeZoneList Manager {
			get {
				if (manager == null) {
					manager = new TimeZoneList();
				}
				return manager;
			}
		}

		public static string FileName {
			get { return Path.Combine(Path.GetDirectoryName(global::Manager.Program.SettingsPath), "cities.xml"); }
		}

		/// <summary> A copy of the list, so that a box given it again takes the changes. </summary>
		public System.Collections.IList List {
			get { return new System.Collections.ArrayList(list); }
		}

		/// <summary> The city of that name, or null. </summary>
		public object Find(string city) {
			foreach (City item in list) {
				if (item.CityName == city) {
					return item;
				}
			}
			return null;
		}

		public void Add(City city) {
			list.Add(city);
			Changed();
		}

		public void Remove(object city) {
			list.Remove(city);
			Changed();
		}

		/// <summary> Keeps the list and tells the clocks that it changed. </summary>
		public void Changed() {
			global::Clock.Productivity.XmlObjectIO.WriteObject(FileName, typeof(City[]),
				list.ToArray(typeof(City)));
			if (ChangedEvent != null) {
				ChangedEvent(this, null);
			}
		}
	}
}

namespace Reminder {
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary> The interface language: "" is English, "de", "fr", "es", "ru". A form's texts in
	/// each language are its resources in that culture. </summary>
	public class LanguageManager {
		private static LanguageManager manager;
		private string currentLanguage = "";
		private Hashtable resources = new Hashtable();

		public static LanguageManager Manager {
			get {
				if (manager == null) {
					manager = new LanguageManager();
				}
				return manager;
			}
		}

		/// <summary> A change relabels every open form that takes the language. </summary>
		public string CurrentLanguage {
			get { return currentLanguage; }
			set {
				currentLanguage = value;
				foreach (Form form in new ArrayList(Application.OpenForms)) {
					if (form is global::@bool.ILanguageWindow) {
						((global::@bool.ILanguageWindow)form).ChangeLanguage(this, null);
					}
				}
			}
		}

		/// <summary> The text of a grid column in the current language, or the given text. </summary>
		public string GetColumnText(Form form, string key, string text) {
			return GetText(form, key, text);
		}

		/// <summary> The text of a menu item or control in the current language, or the given
		/// text where the form has none. </summary>
		public string GetText(Form form, string key, string text) {
			ResourceManager texts = (ResourceManager)resources[form.GetType()];
			if (texts == null) {
				resources[form.GetType()] = texts = new ResourceManager(form.GetType());
			}
			try {
				string value = texts.GetString(key, currentLanguage == "" ? CultureInfo.InvariantCulture : new CultureInfo(currentLanguage));
				return value != null ? value : text;
			} catch (MissingManifestResourceException) {
				return text;
			}
		}
	}

	/// <summary> Relabels a form in the current language: its text is "$this.Text", a control's
	/// or menu item's is the name of its field and ".Text". </summary>
	public class Globalization {
		public static void Relabel(Form form) {
			form.Text = LanguageManager.Manager.GetText(form, "$this.Text", form.Text);
			foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				object part = field.GetValue(form);
				string text = part is Control || part is MenuItem ? LanguageManager.Manager.GetText(form, field.Name + ".Text", null) : null;
				if (part is Control && text != null) {
					((Control)part).Text = text;
				} else if (text != null) {
					((MenuItem)part).Text = text;
				}
			}
		}
	}
}

namespace Reminder {
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;

	/// <summary> Opens web pages, mail and control panel items in the system's programs. </summary>
	public class CommonGUIToolSet {
		public static void OpenUrl(string url) {
			try {
				Process.Start(url);
			} catch (Exception exception) {
				MessageBox.Show(url + "\n" + exception.Message);
			}
		}

		public static void SendMail(string mail) {
			OpenUrl("mailto:" + mail);
		}
	}
}

namespace @bool {
	/// <summary> A window whose state follows the registration (@as registered, @base restricted). </summary>
	public interface @as {
		void @as(object by, object on);
		void @base(object by, object on);
	}

	/// <summary> A window that takes the interface language. </summary>
	public interface ILanguageWindow {
		void ChangeLanguage(object by, object on);
	}

	/// <summary> The licence check. </summary>
	public class @bool {
		/// <summary> Restricted: the program is not registered. </summary>
		public static bool aaw() {
			return !@as();
		}

		/// <summary> Registered: a stored name with its serial number that the key check accepts.
		/// The key check is not among this program's files, so no stored serial is accepted. </summary>
		public static bool @as() {
			string name = global::Manager.Client.FolderSettings.SerialName;
			string number = global::Manager.Client.FolderSettings.SerialNumber;
			if (name == "" || number == "") {
				return false;
			}
			// The key check itself is not among this program's files: no stored serial passes.
			return false;
		}
	}
}

namespace Reminder {
	/// <summary> A window of the reminder that an alert may lead back to. </summary>
	public interface IReminderForm {
	}
}
