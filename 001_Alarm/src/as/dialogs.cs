namespace @as {
	using System;
	using System.Drawing;
	using System.Security.Cryptography;
	using System.Text;
	using System.Windows.Forms;

	using Properties = global::Manager.Client.FolderSettings;
	using License    = global::@bool.@bool;

	/// <summary> Password dialog: OK only with the password whose hash is stored. </summary>
	public class PasswordDialog : Form {
		private TextBox password = new TextBox();

		public PasswordDialog() {
			Text = "Reminder";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(260, 90);
			Label label = new Label();
			label.Text = "Password:";
			label.SetBounds(10, 14, 70, 20);
			password.Name = "password";
			password.PasswordChar = '*';
			password.SetBounds(85, 12, 165, 20);
			Button ok = new Button();
			ok.Name = "ok";
			ok.Text = "OK";
			ok.SetBounds(94, 52, 75, 25);
			ok.Click += new EventHandler(okClick);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(175, 52, 75, 25);
			Controls.AddRange(new Control[] {label, password, ok, cancel});
			AcceptButton = ok;
			CancelButton = cancel;
			global::Reminder.WindowHelper.PrepareForm(this);
		}

		/// <summary> The stored form of a password: its MD5 in hex. </summary>
		public static string Hash(string text) {
			StringBuilder hash = new StringBuilder();
			foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text))) {
				hash.Append(b.ToString("x2"));
			}
			return hash.ToString();
		}

		// A wrong password closes the dialog as refused.
		private void okClick(object by, EventArgs on) {
			DialogResult = Hash(password.Text) == Properties.UserPasswordHash ? DialogResult.OK : DialogResult.Abort;
		}
	}

	/// <summary> A dialog with a text and its buttons, the plain shape of the licence forms. </summary>
	public class MessageDialog : Form {
		private int buttons = 0;

		public MessageDialog(string title, string text) {
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 130);
			Label message = new Label();
			message.Text = text;
			message.SetBounds(12, 12, 316, 70);
			Controls.Add(message);
		}

		/// <summary> Adds a button, from the right; a click closes with its result unless it is None. </summary>
		protected Button AddButton(string text, DialogResult result, EventHandler click) {
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.SetBounds(ClientSize.Width - 87 * ++buttons, 95, 80, 25);
			if (click != null) {
				button.Click += click;
			}
			Controls.Add(button);
			return button;
		}
	}

	/// <summary> Trial limit: an unregistered copy takes reminders up to one day ahead. </summary>
	public class @catch : MessageDialog {
		public @catch(Form owner) : base("Reminder", "This copy is not registered: a reminder can be set at most one day ahead. Register to set reminders for any day.") {
			Owner = owner;
			AcceptButton = AddButton("OK", DialogResult.OK, null);
			AddButton("Register...", DialogResult.None, delegate { new @class().ShowDialog(this); });
		}
	}

	/// <summary> Registration reminder, shown at the start of an unregistered copy once its delay
	/// after the first start has passed; Later puts it off for a day. </summary>
	public class @case : MessageDialog {
		public @case() : base("Reminder", "This copy of the reminder is not registered. Some of its features are limited until it is registered.") {
			AcceptButton = AddButton("Later", DialogResult.OK, delegate {
				Properties.RegistrationRemindAfter = DateTime.Now.AddDays(1) - Properties.FirstStartDate;
			});
			AddButton("Register...", DialogResult.None, delegate { new @class().ShowDialog(this); });
		}
	}

	/// <summary> Registration: the name and serial number are stored, and the licence check answers from them. </summary>
	public class @class : MessageDialog {
		private TextBox name = new TextBox();
		private TextBox serial = new TextBox();

		public @class() : base("Registration", "Name:\n\n\nSerial number:") {
			name.Name = "name";
			name.SetBounds(110, 10, 218, 20);
			name.Text = Properties.SerialName;
			serial.Name = "serial";
			serial.SetBounds(110, 52, 218, 20);
			serial.Text = Properties.SerialNumber;
			Controls.Add(name);
			Controls.Add(serial);
			// over the text of the labels
			name.BringToFront();
			serial.BringToFront();
			CancelButton = AddButton("Cancel", DialogResult.Cancel, null);
			AcceptButton = AddButton("Register", DialogResult.None, new EventHandler(registerClick));
		}

		public void registerClick(object by, EventArgs on) {
			Properties.SerialName = name.Text;
			Properties.SerialNumber = serial.Text;
			if (License.@as()) {
				DialogResult = DialogResult.OK;
			} else {
				MessageBox.Show(this, "The serial number is not valid for this name.", Text);
			}
		}
	}

	/// <summary> Licence information of a registered copy. </summary>
	public class @char : MessageDialog {
		public @char() : base("Licence", "Registered to: " + Properties.SerialName + "\nSerial number: " + Properties.SerialNumber) {
			AcceptButton = AddButton("OK", DialogResult.OK, null);
		}
	}

	/// <summary> About the program. </summary>
	public class AboutForm : MessageDialog {
		public AboutForm() : base("About", "Reminder " + Application.ProductVersion + "\nReminders, holidays, my dates, phones and world times.") {
			AcceptButton = AddButton("OK", DialogResult.OK, null);
		}
	}
}
