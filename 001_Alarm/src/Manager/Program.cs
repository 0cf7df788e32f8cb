using System;
using System.IO;
using System.Windows.Forms;

namespace Manager
{
	/// <summary> Program، برنامه: the start of the reminder and where its files are kept
	/// </summary>
	public class Program
	{
		/// <summary> DataFolder، پوشه‌ی داده: the user's own folder of the reminder </summary>
		public static string DataFolder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "Reminder" );
		/// <summary> SettingsPath، مسیر تنظیمات: the settings file; the task, password and phone files lie beside it </summary>
		public static string SettingsPath = Path.Combine( DataFolder, "settings.xml" );
		/// <summary> ExeName، نام برنامه: the command the Run entry starts, marked as a start with Windows </summary>
		public static string ExeName = "\"" + Application.ExecutablePath + "\" /autostart";

		/// <summary> Main، آغاز: "/autostart" is a start by the Run entry, which may stay in the tray </summary>
		[STAThread]
		public static void Main( string[] args )
		{
			Directory.CreateDirectory( Path.GetDirectoryName( SettingsPath ) );
			Application.EnableVisualStyles();
			Reminder.MainForm widget = new Reminder.MainForm();
			widget.AutoStart = args.Length > 0 && args[0].ToLower() == "/autostart";
			Application.Run( widget );
		}
	}
}
