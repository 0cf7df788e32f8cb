namespace @class {
	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary> Window and help helper: prepares forms, shows help topics, and does in Windows
	/// Forms what the tray menu asked of user32. </summary>
	public class @byte {
		public delegate void h(object by, object on);

		/// <summary> Puts a new form in the current language, and lets F1 on its controls reach
		/// the form's help, as Windows passes it on (Mono does not). </summary>
		public static void @abstract(Form form) {
			if (form is global::@bool.@abstract) {
				((global::@bool.@abstract)form).@abstract(form, null);
			} else {
				global::@char.@as.@abstract(form);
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
		public static void @abstract(Form form, string topic) {
			if (File.Exists(HelpFile)) {
				Help.ShowHelp(form, HelpFile, HelpNavigator.Topic, topic + ".htm");
			} else {
				MessageBox.Show(form, "Help: " + topic.Replace('_', ' '), form.Text);
			}
		}

		/// <summary> SetForegroundWindow: activates the window. </summary>
		public static void @abstract(uint window) {
			Form form = Control.FromHandle(new IntPtr(window)) as Form;
			if (form != null) {
				form.Activate();
			}
		}

		/// <summary> TrackPopupMenu: shows the window's context menu with that handle at a screen point. </summary>
		public static void @abstract(uint menu, uint flags, int x, int y, uint window, uint rect) {
			Control owner = Control.FromHandle(new IntPtr(window));
			foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) {
				ContextMenu contextMenu = field.GetValue(owner) as ContextMenu;
				if (contextMenu != null && (uint)contextMenu.Handle.ToInt32() == menu) {
					contextMenu.Show(owner, owner.PointToClient(new Point(x, y)));
				}
			}
		}

		/// <summary> PostMessage: only WM_NULL is posted, to wake the window after its menu; a
		/// Windows Forms menu needs no such wake. </summary>
		public static void @abstract(uint window, uint message, int wParam, int lParam) {
		}
	}

	/// <summary> The cities of the world clocks: one for each time zone of the system. </summary>
	public class p {
		private static p manager;
		private System.Collections.ArrayList list = new System.Collections.ArrayList();

		public event @byte.h ChangedEvent;

		protected p() {
			for (int index = 0; index < global::Manager.Abstract.TimeZone.TimeZone.Zones.Count; index++) {
				list.Add(new global::Manager.Abstract.TimeZone.CitiTimeZone(global::Manager.Abstract.TimeZone.TimeZone.Zones[index].Id, index));
			}
		}

		public static p Manager {
			get {
				if (manager == null) {
					manager = new p();
				}
				return manager;
			}
		}

		public System.Collections.IList List {
			get { return list; }
		}

		/// <summary> The city of that name, or null. </summary>
		public object @as(string city) {
			foreach (global::Manager.Abstract.TimeZone.CitiTimeZone item in list) {
				if (item.CityName == city) {
					return item;
				}
			}
			return null;
		}

		/// <summary> Tells the clocks that the list changed. </summary>
		public void Changed() {
			if (ChangedEvent != null) {
				ChangedEvent(this, null);
			}
		}
	}
}

namespace @char {
	using System.Windows.Forms;

	/// <summary> The interface language: "" is English, "de", "fr", "es", "ru". </summary>
	public class @case {
		private static @case manager;
		private string currentLanguage = "";

		public static @case Manager {
			get {
				if (manager == null) {
					manager = new @case();
				}
				return manager;
			}
		}

		/// <summary> A change relabels every open form that takes the language. </summary>
		public string CurrentLanguage {
			get { return currentLanguage; }
			set {
				currentLanguage = value;
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms)) {
					if (form is global::@bool.@abstract) {
						((global::@bool.@abstract)form).@abstract(this, null);
					}
				}
			}
		}

		/// <summary> The text of a grid column in the current language. Only the designer's
		/// English texts are kept, so the given text stands. </summary>
		public string @base(Form form, string key, string text) {
			return text;
		}

		/// <summary> The text of a menu item or control in the current language (see @base). </summary>
		public string @as(Form form, string key, string text) {
			return text;
		}
	}

	/// <summary> Relabels a form in the current language. </summary>
	public class @as {
		public static void @abstract(Form form) {
			form.Text = @case.Manager.@as(form, "$this", form.Text);
			@abstract(form, form.Controls);
		}

		private static void @abstract(Form form, Control.ControlCollection controls) {
			foreach (Control control in controls) {
				control.Text = @case.Manager.@as(form, control.Name, control.Text);
				@abstract(form, control.Controls);
			}
		}
	}
}

namespace @const {
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;

	/// <summary> Opens web pages, mail and control panel items in the system's programs. </summary>
	public class @case {
		public static void @abstract(string url) {
			try {
				Process.Start(url);
			} catch (Exception exception) {
				MessageBox.Show(url + "\n" + exception.Message);
			}
		}

		public static void @as(string mail) {
			@abstract("mailto:" + mail);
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
	public interface @abstract {
		void @abstract(object by, object on);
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

namespace @continue {
	/// <summary> A window of the reminder that an alert may lead back to. </summary>
	public interface @byte {
	}
}
