using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// Paths, formats and the code tables the report parsers look up.
	/// </summary>
	internal static class AppEnvironment
	{
		// Same data folder as alarm_crp's EnsureSettingsAccess: the program folder, or this folder
		// under the user's application data when settings.xml cannot be written beside the program.
		public const string DataFolderName = "緊急地震速報アラーム+ MSP版";

		public static string ApplicationDirectory = Application.StartupPath;
		public static string LogDirectory = ApplicationDirectory;
		public static string SettingsPath = Path.Combine(LogDirectory, "settings.xml");
		public static string HistoryPath = Path.Combine(LogDirectory, "history.xml");

		public static IFormatProvider InvariantCulture = CultureInfo.InvariantCulture;
		public static Encoding ShiftJis = Encoding.GetEncoding("shift_jis");
		public static char[] WhitespaceChars = new char[] { ' ', '\n', '\r', '\t' };

		// Title parts after the version in the log window's caption.
		public static string TitleEdition = "MSP版";
		public static string TitleSuffix = "";

		// Seismic intensity: level 0-9 (0,1,2,3,4,5弱,5強,6弱,6強,7). A feed's intensity text maps to
		// a level; a level maps to its class, whose digit text is in IntensityClassTexts, and to its
		// weak/strong label, sign and full name.
		public static Dictionary<string, int> IntensityLevels = new Dictionary<string, int>
		{
			{ "0", 0 }, { "1", 1 }, { "2", 2 }, { "3", 3 }, { "4", 4 }, { "5-", 5 }, { "5+", 6 }, { "6-", 7 }, { "6+", 8 }, { "7", 9 }
		};
		public static Dictionary<string, int> AreaIntensityLevels = IntensityLevels;
		public static int[] IntensityClasses = { 0, 1, 2, 3, 4, 5, 5, 6, 6, 7 };
		public static string[] IntensityClassTexts = { "0", "1", "2", "3", "4", "5", "6", "7" };
		public static string[] IntensityLabels = { "", "", "", "", "", "弱", "強", "弱", "強", "" };
		public static char[] IntensitySigns = { ' ', ' ', ' ', ' ', ' ', '-', '+', '-', '+', ' ' };
		public static string[] IntensityNames = { "0", "1", "2", "3", "4", "5弱", "5強", "6弱", "6強", "7" };

		// Announcing offices.
		public static Dictionary<int, string> AnnouncingOffices = new Dictionary<int, string>
		{
			{ 1, "気象庁本庁" }, { 2, "大阪管区気象台" }, { 3, "札幌管区気象台" }, { 4, "仙台管区気象台" }, { 5, "福岡管区気象台" }, { 6, "沖縄気象台" }
		};

		// Region names by code, with readings: epicentres, coloured areas and warning areas. A subset;
		// an unknown code gives "".
		public static RegionNames EpicentreNames = new RegionNames();
		public static RegionNames AreaNames = EpicentreNames;
		public static RegionNames WarningAreaNames = EpicentreNames;

		public static void Initialize()
		{
			LogDirectory = ApplicationDirectory;
			if (!CanWrite(Path.Combine(LogDirectory, "settings.xml")))
			{
				LogDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DataFolderName);
			}
			Directory.CreateDirectory(LogDirectory);
			SettingsPath = Path.Combine(LogDirectory, "settings.xml");
			HistoryPath = Path.Combine(LogDirectory, "history.xml");
		}

		private static bool CanWrite(string file)
		{
			try
			{
				if (File.Exists(file))
				{
					using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite)) { }
				}
				else
				{
					using (new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite)) { }
					File.Delete(file);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Whether files can be written in the folder.
		/// </summary>
		public static bool CanWriteFolder(string folder)
		{
			return Directory.Exists(folder) && CanWrite(Path.Combine(folder, "~write_test_" + Guid.NewGuid().ToString("N") + ".tmp"));
		}

		/// <summary>
		/// Approximate display colour of a white light of the given colour temperature.
		/// </summary>
		public static Color KelvinToColor(int kelvin)
		{
			double t = Clamp(kelvin, 1000, 40000) / 100d;
			double r = t <= 66 ? 255 : 329.698727446 * Math.Pow(t - 60, -0.1332047592);
			double g = t <= 66 ? 99.4708025861 * Math.Log(t) - 161.1195681661 : 288.1221695283 * Math.Pow(t - 60, -0.0755148492);
			double b = t >= 66 ? 255 : t <= 19 ? 0 : 138.5177312231 * Math.Log(t - 10) - 305.0447927307;
			return Color.FromArgb((int)Clamp(r, 0d, 255d), (int)Clamp(g, 0d, 255d), (int)Clamp(b, 0d, 255d));
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static double Clamp(double value, double min, double max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	/// <summary>
	/// Region names and readings by three-digit code.
	/// </summary>
	internal class RegionNames
	{
		private readonly Dictionary<int, string[]> names = new Dictionary<int, string[]>
		{
			{ 100, new[] { "石狩地方北部", "いしかりちほうほくぶ" } },
			{ 220, new[] { "宮城県北部", "みやぎけんほくぶ" } },
			{ 300, new[] { "茨城県北部", "いばらきけんほくぶ" } },
			{ 301, new[] { "茨城県南部", "いばらきけんなんぶ" } },
			{ 340, new[] { "千葉県北東部", "ちばけんほくとうぶ" } },
			{ 350, new[] { "東京都２３区", "とうきょうとにじゅうさんく" } },
			{ 351, new[] { "東京都多摩東部", "とうきょうとたまとうぶ" } },
			{ 360, new[] { "神奈川県東部", "かながわけんとうぶ" } },
			{ 550, new[] { "大阪府北部", "おおさかふほくぶ" } },
			{ 700, new[] { "福岡県福岡地方", "ふくおかけんふくおかちほう" } },
		};

		public string this[int code] { get { return Name(code); } }

		/// <summary>Name of the region, "" when the code is unknown.</summary>
		public string Name(int code) { return names.ContainsKey(code) ? names[code][0] : ""; }

		/// <summary>Reading of the region's name, "" when the code is unknown.</summary>
		public string Reading(int code) { return names.ContainsKey(code) ? names[code][1] : ""; }
	}
}
