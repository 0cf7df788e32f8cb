using System;

namespace Alerts
{
	/// <summary>
	/// One received earthquake early warning: a report from the XML feed (primary) or from the
	/// log-line feed (secondary). Version says which: 0 undecided, 1 primary, 2 secondary. The
	/// fields are read with Volatile.Read by SnapshotReader and SourceSelector.
	/// </summary>
	[Serializable]
	public class EewInfo
	{
		public int Version = 0;
		public EarthquakeReport PrimaryReport = null;
		public EarthquakeReport2 SecondaryReport = null;
		public DateTime Received = DateTime.Now;

		public EewInfo(int kind, EarthquakeReport report)
		{
			Version = kind;
			PrimaryReport = report;
		}

		public EewInfo(int kind, EarthquakeReport2 report)
		{
			Version = kind;
			SecondaryReport = report;
		}

		/// <summary>
		/// The report's text as the log window shows it.
		/// </summary>
		public string BuildText()
		{
			if (PrimaryReport != null) return PrimaryReport.BuildSummaryText();
			if (SecondaryReport != null) return SecondaryReport.BuildDisplayText();
			return "";
		}
	}
}
