using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using Manager.Classes;
using Manager.Codec.XML;
using Manager.Registry;
using Manager.UI;

namespace Manager.Client 
{
	/// <summary>
	/// FolderSerttings, تنظیمات پوشه
	/// </summary>
	public class FolderSettings
	{
		/// <summary> PasswordSettings، تنظیمات رمز
		/// </summary>
		private static PasswordSettings passwordSettings = new PasswordSettings();
		/// <summary> Settings، تنظیمات
		/// </summary>
		private static Settings settings = new SettingsFile( Program.SettingsPath );
		/// <summary> FirstStartTicks، تاریخ اولین آغاز
		/// </summary>
		private static ulong firstStartTicks = 632773574756875000;
		/// <summary> Registry، رجیستری برنامه
		/// </summary>
		private static RegistrySettings registry = new RegistrySettings( "SOFTWARE\\Alarm" );

		/// <summary> UserPassword،رمز کاربر
		/// </summary>
		public static String UserPassword
		{
			get
			{
				// An empty string is returned when no password is stored.
				return passwordSettings.GetValue( "password", "" );
			}
			set
			{
                passwordSettings.SetValue( "password", value );
			}
		}

		/// <summary> FirstStartDate،اولین آغاز تاریخ
		/// </summary>
		public static DateTime FirstStartDate
		{
			get
			{
				// A fixed tick count, not a value read from settings, so this date is the same on
				// every machine.
				return new DateTime( (long)firstStartTicks );
			}
		}

		/// <summary> RegistrationRemindAfter،ثبت نام یاد آوری بعد از
		/// </summary>
        public static TimeSpan RegistrationRemindAfter
		{
			get 
			{
                // Stored as hex ticks. A missing key reads as "0", so the default is
                // TimeSpan.Zero. A value that is not valid hex throws.
                Int64 l = Int64.Parse( settings.GetValue( "rra", new TimeSpan( 0 ).Ticks.ToString( "x" ) ), System.Globalization.NumberStyles.AllowHexSpecifier );
                return new TimeSpan( l );
			}
			set 
			{
                settings.SetValue( "rra", value.Ticks.ToString( "x" ) );
			}
		}

		/// <summary> WorkStationId، شناسه ایستگاه کاری
		/// </summary>
		public static String WorkStationId
		{
			get 
			{
                String desg = registry.GetString( "SOFTWARE\\Microsoft\\Windows\\CurrentVersion", "ProductId", "" );
				// Dashes are removed before indexing. Indexes up to 18 are read, so fewer than 19
				// remaining characters throw IndexOutOfRangeException, and an empty ProductId
				// always does.
				desg = desg.Replace("-", "");
				char[] WSID = new Char[15];
				
                WSID[0] = desg[16];
                WSID[1] = desg[5];
                WSID[2] = desg[7];
                WSID[3] = desg[4];
                WSID[4] = desg[18];
                WSID[5] = desg[13];
                WSID[6] = desg[2];
                WSID[7] = desg[1];
                WSID[8] = desg[11];
                WSID[9] = desg[3];
                WSID[10] = desg[14];
                WSID[11] = desg[8];
                WSID[12] = desg[10];
                WSID[13] = desg[17];
                // The result is always 15 characters: 14 picked from the id, plus a fixed last
                // character.
                WSID[14] = 'P';
				return new string(WSID);
			}
		}

		/// <summary> SerialNumber، شماره سریال
		/// </summary>
		public static String SerialNumber
		{
			get 
			{
                return registry.GetValue( "sn", "" );
			}
			set 
			{
                registry.SetValue( "sn", value );
			}
		}

        /// <summary> SerialName، نام سریال
        /// </summary>
        public static String SerialName
        {
            get
            {
                return registry.GetValue( "nm", "" );
            }
            set
            {
                registry.SetValue( "nm", value );
            }
        }

		/// <summary> Language، زبان
		/// </summary>
		public static string CurrentLanguage
		{
			get 
			{
                return settings.GetValue( "lg", "" );
			}
			set 
			{
                settings.SetValue( "lg", value );
			}
		}

		public static bool IsHolidayEnable
		{
			get 
			{
                // bool.Parse throws on anything other than "True" or "False" in any case, so a
                // hand-edited file can break startup.
                return bool.Parse( settings.GetValue( "hd", bool.TrueString ) );				
			}
			set 
			{
                settings.SetValue( "hd", value.ToString() );
			}
		}

		public static bool StartUpHide
		{
			get 
			{
                return bool.Parse( settings.GetValue( "sth", bool.TrueString ) );				
			}
			set 
			{
                settings.SetValue( "sth", value.ToString() );
			}
		}

		public static int StartUpTab
		{
			get 
			{
                // int.Parse throws on a value that is not a number; the default tab is 0.
                return int.Parse( settings.GetValue( "stt", "0" ) );				
			}
			set 
			{
                settings.SetValue( "stt", value.ToString() );
			}
		}

		public static bool TopMostShow
		{
			get 
			{
                return bool.Parse( settings.GetValue( "tms", bool.FalseString ) );				
			}
			set 
			{
                settings.SetValue( "tms", value.ToString() );
			}
		}

		public static int CurrentClockSkin
		{
			get 
			{
                return int.Parse( settings.GetValue( "csk", "2" ) );				
			}
			set 
			{
                settings.SetValue( "csk", value.ToString() );
			}
		}

		public static Color ColorOddRow
		{
			get 
			{
				// Colours round-trip through the Color converter's string form. Named colours
				// store their name, others store their components.
				return (Color)TypeDescriptor.GetConverter( typeof( Color ) ).ConvertFromString( settings.GetValue( "cor", Color.White.Name ) );
			}
			set 
			{
                settings.SetValue( "cor", TypeDescriptor.GetConverter(typeof(Color)).ConvertToString(value) );
			}
		}

		public static Color ColorEvenRow
		{
			get 
			{
                return (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString( settings.GetValue( "cer", Color.LightGray.Name ) );
			}
			set 
			{
                settings.SetValue( "cer", TypeDescriptor.GetConverter(typeof(Color)).ConvertToString(value) );
			}
		}

		public static string UserPasswordHash
		{
			get 
			{
                return settings.GetValue( "upsh", "" );
			}
			set 
			{
                settings.SetValue( "upsh", value );
			}
		}

		/// <summary> SetTimeZoneName،تنظیم اسم منطقه ی زمانی
		/// </summary>
		public static void SetTimeZoneName(int pIndex, string pTimeZoneName)
		{
            // One setting per index, keyed "tz" plus the number. Example: index 2 becomes "tz2".
            settings.SetValue( "tz" + pIndex, pTimeZoneName );
		}
	
		/// <summary> GetTimeZoneName،دریافت کردن نام منطفه ی زمانی
		/// </summary>
		public static string GetTimeZoneName(int pIndex, string pDefault)
		{
			return settings.GetValue( "tz" + pIndex, pDefault );
		}

		public static bool TransparentWorldTime
		{
			get 
			{
                return bool.Parse( settings.GetValue( "tr", bool.FalseString ) );
			}
			set 
			{
                settings.SetValue( "tr", value.ToString() );
			}
		}


		public static bool AutoRun
		{
			get 
			{
				// Reading also fixes the registry. If the Run entry differs from the setting, the
				// setting wins and the entry is rewritten, which needs write access to HKLM; without
				// that access the entry is left as it is and the setting is still returned.
				bool autoRun = bool.Parse( settings.GetValue( "aur", bool.TrueString ) );
				try
				{
					if( autoRun != IsAutoRun() ) SetAutoRun( autoRun );
				}
				catch ( System.Security.SecurityException ) {}
				catch ( UnauthorizedAccessException ) {}
				return autoRun;
			}
			set 
			{
				// The file setting is written before the registry. Without write access to HKLM the
				// entry is left as it is, and the file and the registry differ.
				settings.SetValue( "aur", value.ToString() );
				try
				{
					SetAutoRun( value );
				}
				catch ( System.Security.SecurityException ) {}
				catch ( UnauthorizedAccessException ) {}
			}
		}

		/// <summary>
		/// change Autorun you must run as administrator
		/// </summary>
		/// <param name="autoRun">true to make it Autorun</param>
		private static void SetAutoRun( bool autoRun )
		{
			if ( autoRun ) 
			{
                // Writes under HKLM, so it fails without administrator rights. Stores the exe path
                // the app compares against in IsAutoRun.
                LocalMachine.SetString( "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", "Alarm", Program.ExeName );
			}
			else
			{
                LocalMachine.DeleteString( "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", "Alarm" );
			}
		}

		/// <summary>
		/// see weather the Application is Autorun no require to run as administrator
		/// </summary>
		/// <returns></returns>
		private static bool IsAutoRun()
		{
            // An exact string compare, so a path differing only in case or quoting counts as not
            // autorun.
            return Program.ExeName.Equals( LocalMachine.GetString( "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", "Alarm", "" ) );
		}
	}
}
