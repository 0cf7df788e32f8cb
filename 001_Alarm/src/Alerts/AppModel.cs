using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Alerts
{
	[Flags]
	public enum AlertFlags { First = 1, Second = 2, Third = 4, Fourth = 8, Fifth = 16, Sixth = 32 }

	[Flags]
	public enum NotifyFlags { First = 1, Second = 2, Third = 4, Fourth = 8, Fifth = 16, Sixth = 32 }

	/// <summary>
	/// All settings, one section per field, stored in settings.xml by SettingsLoader. Durations are
	/// seconds; the settings screen edits these fields directly.
	/// </summary>
	[Serializable]
	public class AppModel
	{
		public WiSection wi = new WiSection();
		public WjSection wj = new WjSection();
		public SoundSettings Sound = new SoundSettings();
		public WlSection wl = new WlSection();
		public WmSection wm = new WmSection();
		public WnSection wn = new WnSection();
		public WoSection wo = new WoSection();
		public WpSection wp = new WpSection();
		public WqSection wq = new WqSection();
		public WrSection wr = new WrSection();
		public WsSection ws = new WsSection();
		public WtSection wt = new WtSection();
		public WuSection wu = new WuSection();
		public RemoteSection Remote = new RemoteSection();
		public FeedConnection wx = new FeedConnection();
		public FeedConnection2 wy = new FeedConnection2();
		public WzSection wz = new WzSection();
		public HueSection Hue = new HueSection();
		public MailSection Mail = new MailSection();
		public GeneralSection General = new GeneralSection();
	}

	[Serializable] public class WiSection { public bool cea; public int ceb; public double cec = 1.0; }
	[Serializable] public class WjSection { public bool bcf; public NotifyFlags bcg; }
	[Serializable] public class WlSection { public bool ban; public int bao, bap, baq; public bool bar, bas, bat; }
	[Serializable] public class WmSection { public bool ctg; }
	[Serializable] public class WnSection { public bool cal; }
	[Serializable] public class WoSection { public bool cuf; public string cug = ""; }
	[Serializable] public class WpSection { public bool but, buu; public int buv = 60; public bool buw; public int bux = 60; }
	[Serializable] public class WqSection { public bool cht, chu; public int chv = 60; public bool chw; public int chx = 60; }
	[Serializable]
	public class WrSection
	{
		public bool cim, cin; public int cio = 60; public bool cip; public int ciq = 60; public bool cir; public int cis = 60;
		public bool cit, ciu; public int civ = 60; public bool ciw, cix; public int ciy = 60;
	}
	[Serializable] public class WsSection { public bool cbz; public int cca; }
	[Serializable] public class WtSection { public bool exb; public int exd; public AlertFlags exe; public bool exf, exg; }
	[Serializable] public class WuSection { public bool cch; public string cci = ""; public int ccj, cck; }
	[Serializable] public class WzSection { public bool wc; public string wd = ""; public bool we; }

	/// <summary>
	/// Connection to a report feed server: in use, protocol, address, port and options.
	/// </summary>
	[Serializable] public class FeedConnection { public bool cou; public int cov; public IPAddress cow; public int cox, coy, coz; public bool cpa; }
	[Serializable] public class FeedConnection2 { public bool etx; public int ety; public IPAddress etz; public int eua, eub, euc; public bool eud; }

	[Serializable]
	public class RemoteSection
	{
		public bool HostEnabled;
		[XmlElement("Remote_Username")] public string User = "";
		public int Port;
	}

	[Serializable]
	public class GeneralSection
	{
		public bool LogEnabled, OptionOne, OptionTwo, OptionThree, OptionFour, OptionFive, OptionSix, OptionSeven;
		public int PollInterval = 1;
	}

	/// <summary>
	/// Mail sent on a report. The two passwords are kept as Base64 of their UTF-8 text.
	/// </summary>
	[Serializable]
	public class MailSection
	{
		public bool bwf;
		[XmlElement("Mail_From")] public string bwg = "";
		[XmlElement("Mail_To")] public string bwh = "";
		[XmlElement("Mail_Bcc")] public string bwi = "";
		public string bwj = "", bwk = "";
		[XmlElement("POP_Username")] public string bwl = "";
		[XmlElement("POP_Password")] public string bwm = "";
		public string bwn = "";
		public int bwo = 110, bwp;
		public bool bwq, bwr;
		[XmlElement("SMTP_Username")] public string bws = "";
		[XmlElement("SMTP_Password")] public string bwt = "";
		public string bwu = "";
		public int bwv = 25, bww;
		public bool bwx, bwy, bwz;
		public bool[] bxa = new bool[11];
		public bool bxb;
		public string[] bxc = { "", "", "", "", "", "", "", "", "", "", "" };
		public bool bxg;
		public int bxh;
	}

	/// <summary>
	/// A light's state for one stage and intensity (or the default colour).
	/// </summary>
	[Serializable]
	public class LightEntry
	{
		public bool Enabled, Defined;
		public Color Color = Color.White;
		public bool UseTemperature;
		public int Temperature = 4000;
		public bool On = true;
	}

	/// <summary>
	/// A white light's state: the default white and the ambience.
	/// </summary>
	[Serializable]
	public class WhiteEntry
	{
		public bool Enabled, Defined;
		public int Brightness = 100;
		public bool UseTemperature;
		public int Temperature = 4000;
		public bool On = true;
	}

	[Serializable]
	public class HueSection
	{
		public bool Enabled;
		public IPAddress BridgeAddress;
		public string BridgeId = "", BridgeName = "", BridgeNumber = "";
		public bool Secure;
		public LightEntry[] Lights = NewLights();
		public WhiteEntry DefaultWhite = new WhiteEntry();
		public WhiteEntry Ambience = new WhiteEntry();
		public LightEntry DefaultColor = new LightEntry();

		public string BridgeAddressText { get { return BridgeAddress == null ? "" : BridgeAddress.ToString(); } }

		/// <summary>
		/// Slot of a stage (row) and intensity (column), laid out like the sound slots.
		/// </summary>
		public int LightIndex(int row, int column)
		{
			return column == 10 ? 30 + row : row * 10 + column;
		}

		private static LightEntry[] NewLights()
		{
			LightEntry[] lights = new LightEntry[33];
			for (int i = 0; i < lights.Length; i++) lights[i] = new LightEntry();
			return lights;
		}
	}

	/// <summary>
	/// Reads and writes settings.xml.
	/// </summary>
	internal static class SettingsLoader
	{
		/// <summary>
		/// Reads settings.xml; missing or unreadable values keep their defaults. The result is
		/// written back, so the file always holds every setting.
		/// </summary>
		public static AppModel Load()
		{
			AppModel settings = new AppModel();
			if (File.Exists(AppEnvironment.SettingsPath))
			{
				try
				{
					// SoundSettings.ReadXml steps over the whitespace between its elements.
					XmlDocument document = new XmlDocument { PreserveWhitespace = true };
					document.Load(AppEnvironment.SettingsPath);
					ReadSection(document.DocumentElement, settings);
				}
				catch (Exception) { }
			}
			Save(settings);
			return settings;
		}

		public static void Save(AppModel settings)
		{
			XmlWriterSettings format = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter writer = XmlWriter.Create(AppEnvironment.SettingsPath, format))
			{
				writer.WriteStartElement("Settings");
				WriteSection(writer, settings);
				writer.WriteEndElement();
			}
		}

		private static string NameOf(FieldInfo field)
		{
			XmlElementAttribute element = (XmlElementAttribute)Attribute.GetCustomAttribute(field, typeof(XmlElementAttribute));
			return element != null ? element.ElementName : field.Name;
		}

		private static void WriteSection(XmlWriter writer, object section)
		{
			foreach (FieldInfo field in section.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (Attribute.IsDefined(field, typeof(XmlIgnoreAttribute))) continue;
				writer.WriteStartElement(NameOf(field));
				WriteValue(writer, field.GetValue(section));
				writer.WriteEndElement();
			}
		}

		private static void WriteValue(XmlWriter writer, object value)
		{
			if (value is SoundSettings)
			{
				((SoundSettings)value).WriteXml(writer);
			}
			else if (value is Array)
			{
				foreach (object item in (Array)value)
				{
					writer.WriteStartElement("Item");
					WriteValue(writer, item);
					writer.WriteEndElement();
				}
			}
			else if (value != null)
			{
				string text = ToText(value);
				if (text != null) writer.WriteString(text); else WriteSection(writer, value);
			}
		}

		private static string ToText(object value)
		{
			if (value is bool) return (bool)value ? "true" : "false";
			if (value is Color) return ((Color)value).ToArgb().ToString(AppEnvironment.InvariantCulture);
			if (value is Enum) return Convert.ToInt32(value).ToString(AppEnvironment.InvariantCulture);
			if (value is IFormattable) return ((IFormattable)value).ToString(null, AppEnvironment.InvariantCulture);
			if (value is string || value is IPAddress) return value.ToString();
			return null;
		}

		private static void ReadSection(XmlElement element, object section)
		{
			foreach (FieldInfo field in section.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				XmlElement child = element[NameOf(field)];
				if (child == null) continue;
				try
				{
					object value = field.GetValue(section);
					if (value is SoundSettings)
					{
						using (XmlReader reader = new XmlNodeReader(child)) ((SoundSettings)value).ReadXml(reader);
					}
					else if (value is Array)
					{
						Array array = (Array)value;
						Type itemType = array.GetType().GetElementType();
						XmlNodeList items = child.SelectNodes("Item");
						for (int i = 0; i < array.Length && i < items.Count; i++)
						{
							if (IsSection(itemType)) ReadSection((XmlElement)items[i], array.GetValue(i));
							else array.SetValue(FromText(itemType, items[i].InnerText), i);
						}
					}
					else if (IsSection(field.FieldType))
					{
						ReadSection(child, value);
					}
					else
					{
						field.SetValue(section, FromText(field.FieldType, child.InnerText));
					}
				}
				catch (Exception) { }
			}
		}

		private static bool IsSection(Type type)
		{
			return !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(IPAddress) || type == typeof(Color));
		}

		private static object FromText(Type type, string text)
		{
			if (type == typeof(string)) return text;
			if (type == typeof(IPAddress)) return text == "" ? null : IPAddress.Parse(text);
			if (type == typeof(bool)) return XmlConvert.ToBoolean(text);
			if (type == typeof(Color)) return Color.FromArgb(int.Parse(text, AppEnvironment.InvariantCulture));
			if (type.IsEnum) return Enum.ToObject(type, int.Parse(text, AppEnvironment.InvariantCulture));
			return Convert.ChangeType(text, type, AppEnvironment.InvariantCulture);
		}
	}
}
