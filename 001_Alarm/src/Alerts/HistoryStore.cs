using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Alerts
{
	/// <summary>
	/// The reports received, oldest first, kept in history.xml.
	/// </summary>
	public class HistoryStore
	{
		private readonly List<EewInfo> items = new List<EewInfo>();

		public int Count { get { lock (items) return items.Count; } }

		public void Add(EewInfo info)
		{
			lock (items) items.Add(info);
		}

		public EewInfo[] ToArray()
		{
			lock (items) return items.ToArray();
		}
	}

	/// <summary>
	/// Reads and writes history.xml. A primary report is stored as the XML it arrived as, a
	/// secondary one as its serial string; both in elements ending in "_U", which alarm_crp leaves
	/// out of crash reports.
	/// </summary>
	internal static class DataStore
	{
		public static HistoryStore LoadHistory()
		{
			HistoryStore history = new HistoryStore();
			if (!File.Exists(AppEnvironment.HistoryPath)) return history;
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(AppEnvironment.HistoryPath);
				foreach (XmlElement element in document.DocumentElement.SelectNodes("Report"))
				{
					DateTime received = XmlConvert.ToDateTime(element.GetAttribute("Received"), XmlDateTimeSerializationMode.Local);
					XmlElement primary = element["L10S_U"], secondary = element["SNP_U"];
					EewInfo info;
					if (primary != null)
					{
						EarthquakeReport report = new EarthquakeReport();
						report.ParseReport(primary.InnerText, received);
						info = new EewInfo(1, report);
					}
					else if (secondary != null)
					{
						EarthquakeReport2 report = new EarthquakeReport2();
						report.LoadFromSerialString(secondary.InnerText);
						info = new EewInfo(2, report);
					}
					else continue;
					info.Received = received;
					history.Add(info);
				}
			}
			catch (Exception) { }
			return history;
		}

		public static void SaveHistory(HistoryStore history)
		{
			XmlWriterSettings format = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter writer = XmlWriter.Create(AppEnvironment.HistoryPath, format))
			{
				writer.WriteStartElement("History");
				foreach (EewInfo info in history.ToArray())
				{
					if (info.PrimaryReport == null && info.SecondaryReport == null) continue;
					writer.WriteStartElement("Report");
					writer.WriteAttributeString("Received", XmlConvert.ToString(info.Received, XmlDateTimeSerializationMode.Local));
					if (info.PrimaryReport != null) writer.WriteElementString("L10S_U", info.PrimaryReport.RawXml ?? "");
					else writer.WriteElementString("SNP_U", info.SecondaryReport.ToSerialString());
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}
	}
}
