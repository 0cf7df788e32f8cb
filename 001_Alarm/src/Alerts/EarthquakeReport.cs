/*
 * Holds one parsed earthquake report and turns it into display text. ParseReport walks the XML
 * once and fills each field along with its Set, Valid or Found flag, resolving codes through the
 * AppEnvironment lookup tables. It then sorts the collected area intensities and applies the
 * cancel rule. BuildSummaryText and the arrival-time methods read only these fields, so
 * ParseReport must run first. The time methods shift the local clock by ReviseTimeOffset when
 * revise_time was present, CompareTo orders reports by estimated intensity and then arrival time,
 * and Clone makes a deep copy.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;

using Force.DeepCloner;

namespace Alerts
{
[Serializable]
public class EarthquakeReport : IComparable, ICloneable
{
	/// <summary>
	/// Most values below come in pairs: a bool that ParseReport raises only when the element was
	/// read (for the Valid and Found ones, only when it also passed a range or lookup check), and
	/// the value itself, which otherwise keeps its default.
	/// </summary>
	public string HomeName;
	public string RawXml;
	public bool AcknowledgedFlag = false;
	public bool Acknowledged
	{
		get { return AcknowledgedFlag; }
		set { AcknowledgedFlag = value; }
	}
	public bool ReservedFlag1 = false;
	public bool ReservedFlag2 = false;
	public bool ReservedFlag3 = false;
	public bool CancelFlagSet = false;
	public int CancelFlag = 0;
	public bool UpDownFlagSet = false;
	public int UpDownFlag = 0;
	public bool TsunamiPotentialSet = false;
	public int TsunamiPotential = 0;
	public bool EventIdSet = false;
	public ulong EventId = 0;
	public bool EventNumberSet = false;
	public ulong EventNumber = 0;
	public bool JmaDrillSet = false;
	public int JmaDrillLevel = 0;
	public bool WniDrillSet = false;
	public int WniDrillLevel = 0;
	public bool ObservationTimeSet = false;
	public System.DateTime ObservationTime = System.DateTime.MinValue;
	public bool AnnouncedTimeSet = false;
	public System.DateTime AnnouncedTime = System.DateTime.MinValue;
	public bool ArrivalTimeValid = false;
	public System.DateTime ArrivalTime = System.DateTime.MinValue;
	public bool ReviseTimeSet = false;
	/// <summary>
	/// Seconds added to DateTime.Now by GetSecondsUntilArrival and the related methods, but only
	/// when ReviseTimeSet is true.
	/// </summary>
	public double ReviseTimeOffset = 0;
	public bool ReportCountSet = false;
	public int ReportCount = 0;
	public bool ReportNumberSet = false;
	public int ReportNumber = 0;
	public bool StatusSet = false;
	public int Status = 0;
	public bool AnnouncedOfficeFound = false;
	public int AnnouncedOfficeCode = 0;
	public string AnnouncedOffice = "";
	public bool CenterValid = false;
	public int CenterCode = 0;
	public string CenterName = string.Empty;
	public string CenterNameReading = string.Empty;
	public bool LatitudeValid = false;
	public double CenterLatitude = 0;
	/// <summary>
	/// 'N' or 'S', taken from the sign prefix of center_lat; CenterLatitude itself holds the
	/// unsigned number.
	/// </summary>
	public char LatitudeHemisphere = '\0';
	public bool LongitudeValid = false;
	public double CenterLongitude = 0;
	/// <summary>
	/// 'E' or 'W', taken from the sign prefix of center_lon; CenterLongitude holds the unsigned
	/// number.
	/// </summary>
	public char LongitudeHemisphere = '\0';
	public bool ReservedFlag4 = false;
	public bool MagnitudeValid = false;
	public double Magnitude = 0;
	public bool ReservedFlag5 = false;
	public bool DepthValid = false;
	public int Depth = 0;
	public bool ReservedFlag6 = false;
	public bool HomeNameSet = false;
	public bool MaxQuakeFound = false;
	/// <summary>
	/// MaxQuakeIndex is the IntensityLevels result used to index the sign and label tables;
	/// MaxQuakeAreaIndex indexes IntensityClassTexts.
	/// </summary>
	public int MaxQuakeIndex = 0;
	public int MaxQuakeAreaIndex = 0;
	public string MaxQuakeRegion = "";
	public char MaxQuakeSymbol = '\0';
	public string MaxQuakeIntensity = "";
	public bool ReservedFlag7 = false;
	public bool GuessQuakeFound = false;
	public int GuessQuakeIndex = 0;
	public int GuessQuakeAreaIndex = 0;
	public string GuessQuakeRegion = "";
	public char GuessQuakeSymbol = '\0';
	public string GuessQuakeIntensity = "";
	public bool ReservedFlag8 = false;
	public int ReservedValue = 0;
	public bool ReservedFlag9 = false;
	public bool ReservedFlag10 = false;
	public bool ReservedFlag11 = false;
	public bool HasAreaIntensities = false;
	/// <summary>
	/// Holds boxed AreaIntensity values, one per accepted max_shindo. ParseReport sorts them so
	/// that equal levels are adjacent, which the grouping in BuildSummaryText depends on.
	/// </summary>
	public ArrayList AreaIntensities = new ArrayList();
	public bool ReservedFlag12 = false;

	/// <summary>
	/// One area's code and level. CompareTo puts the higher IntensityLevel first and then the lower
	/// AreaCode, so (level 5, code 300) sorts before (4, 100), and (5, 100) sorts before (5, 300).
	/// </summary>
	[Serializable]
	public struct AreaIntensity : System.IComparable
	{
		public int IntensityLevel;
		public int AreaCode;

		public int CompareTo(object other)
		{
			int result;


			result = ((AreaIntensity)other).IntensityLevel - this.IntensityLevel;

			if (result != 0)
			{
				return result;
			}

			return (this.AreaCode - ((AreaIntensity)other).AreaCode);
		}
	}

	/// <summary>
	/// Compares GuessQuakeIndex first, lowering it by 10 for any report with a nonzero JMA or WNI
	/// drill level: a real report at index 5 against a drill at index 5 gives 5 - (-5) = 10. Ties
	/// fall to arrival time, where an earlier ArrivalTime on this side gives a positive result. The
	/// floor/ceiling rounding stops any nonzero gap from truncating to 0, e.g. a gap of -0.4 s
	/// returns 1 and 2.5 s returns -3.
	/// </summary>
	public int CompareTo(object other)
	{
		int result;


		result = ((this.JmaDrillSet && this.JmaDrillLevel != 0) || (this.WniDrillSet && this.WniDrillLevel != 0) ? this.GuessQuakeIndex - 10 : this.GuessQuakeIndex) - ((((EarthquakeReport)other).JmaDrillSet && ((EarthquakeReport)other).JmaDrillLevel != 0) || ((EarthquakeReport)other).WniDrillSet && ((EarthquakeReport)other).WniDrillLevel != 0 ? ((EarthquakeReport)other).GuessQuakeIndex - 10 : ((EarthquakeReport)other).GuessQuakeIndex);
		if (result != 0)
		{
			return result;
		}

		double diff = (this.ArrivalTime - ((EarthquakeReport)other).ArrivalTime).TotalSeconds;
		if (diff < 0)
		{
			return -(int)Math.Floor(diff);
		}

		return -(int)Math.Ceiling(diff);
	}

	/// <summary>
	/// Copies the whole object graph through DeepCloner, so the clone gets its own AreaIntensities
	/// list.
	/// </summary>
	public Object Clone()
	{
		return this.DeepClone();
	}

	/// <summary>
	/// Fills this instance from one report's XML; now is used only to judge whether arrive_time
	/// lies too far in the past. Fields are not cleared first, so parsing into a used instance
	/// keeps earlier values for elements this XML lacks, and AreaIntensities keeps growing.
	/// </summary>
	public void ParseReport(string xml, System.DateTime now)
	{
		string text;
		bool hasAreas = false;
		// The area currently being built. area_code starts a new one and each max_shindo appends a
		// copy, so a max_shindo without a preceding area_code reuses the previous code.
		AreaIntensity area;


		area = new AreaIntensity();

		using (StringReader reader = new StringReader(xml))
		using (XmlTextReader xmlReader = new XmlTextReader(reader))
		{
		xmlReader.DtdProcessing = DtdProcessing.Ignore;
		// A ReadElementContentAs* call already moves the reader to the node after the element, so
		// the next node is read only where the switch left the reader on the element it was given.
		bool moved = false;
		// Read() here lies outside the try, so malformed XML throws out of ParseReport before
		// RawXml is assigned.
		while (moved || xmlReader.Read())
		{
			moved = false;
			// Empty elements are skipped because they have no content to read; text, end tags and
			// other nodes fall through to the next Read.
			if (xmlReader.NodeType == XmlNodeType.Element && !xmlReader.IsEmptyElement)
			{
				// Captured so that the finally block can tell whether the case consumed the
				// element.
				int line = xmlReader.LineNumber, position = xmlReader.LinePosition;
				try
				{
					switch (xmlReader.LocalName)
					{
						// Cases that break without reading leave the reader on the start tag, and
						// the next Read moves into their children, which match nothing unless they
						// are named elements listed here.
						case "eq_count":
						break;
						case "revise_time":
						this.ReviseTimeOffset = xmlReader.ReadElementContentAsDouble();
						this.ReviseTimeSet = true;
						break;
						case "eq_id":
						this.EventId = (ulong)xmlReader.ReadElementContentAsLong();
						this.EventIdSet = true;
						break;
						case "eq_no":
						this.EventNumber = (ulong)xmlReader.ReadElementContentAsLong();
						this.EventNumberSet = true;
						break;
						case "JMA_kunren":
						this.JmaDrillLevel = xmlReader.ReadElementContentAsInt();
						this.JmaDrillSet = true;
						break;
						case "WNI_kunren":
						this.WniDrillLevel = xmlReader.ReadElementContentAsInt();
						this.WniDrillSet = true;
						break;
						case "report_count":
						this.ReportCount = xmlReader.ReadElementContentAsInt();
						this.ReportCountSet = true;
						break;
						case "cancel_flag":
						this.CancelFlag = xmlReader.ReadElementContentAsInt();
						this.CancelFlagSet = true;
						break;
						case "updown_flag":
						this.UpDownFlag = xmlReader.ReadElementContentAsInt();
						this.UpDownFlagSet = true;
						break;
						case "tsunami_potential":
							this.TsunamiPotential = xmlReader.ReadElementContentAsInt();
							this.TsunamiPotentialSet = true;
							break;
						case "report_no":
						this.ReportNumber = xmlReader.ReadElementContentAsInt();
						this.ReportNumberSet = true;
						break;
						case "status":
						this.Status = xmlReader.ReadElementContentAsInt();
						this.StatusSet = true;
						break;
						// An unknown office code is kept in AnnouncedOfficeCode, but the name
						// stays empty and AnnouncedOfficeFound stays unset.
						case "announced_office":
							AnnouncedOfficeCode = xmlReader.ReadElementContentAsInt();
							if (AppEnvironment.AnnouncingOffices.ContainsKey(AnnouncedOfficeCode))
							{
								AnnouncedOffice = AppEnvironment.AnnouncingOffices[AnnouncedOfficeCode];
								AnnouncedOfficeFound = true;
							}
							else
							{
								AnnouncedOffice = "";
							}
							break;
						case "announced_time":
						// A value not matching yyyyMMddHHmmss throws; the catch skips the element
						// and AnnouncedTimeSet stays false.
						this.AnnouncedTime = DateTime.ParseExact(xmlReader.ReadElementContentAsString(), "yyyyMMddHHmmss", AppEnvironment.InvariantCulture);
						this.AnnouncedTimeSet = true;
						break;
						// CenterValid starts true and is dropped if either the name lookup or the
						// reading lookup returns empty; in that case a fixed fallback text
						// replaces the missing part.
						case "center_code":
							CenterCode = xmlReader.ReadElementContentAsInt();
							CenterValid = true;
							string name;

							name = AppEnvironment.EpicentreNames.Name(CenterCode);
							this.CenterName = name;
							if (name == String.Empty)
							{
								CenterName = "震央地名不明";
								CenterValid = false;
							}

							name = AppEnvironment.EpicentreNames.Reading(CenterCode);
							this.CenterNameReading = name;
							if (name == String.Empty)
							{
								CenterNameReading = "しんおう/ちめいふめい";
								this.CenterValid = false;
							}
							break;
						case "center_name":
						break;
						// The first character must be + or -: it picks the hemisphere, and the
						// rest is parsed as unsigned degrees, so "-33.9" gives 33.9 and 'S'. Text
						// of one character or less leaves all three fields untouched, and any
						// other prefix clears LatitudeValid.
						case "center_lat":
							text = xmlReader.ReadElementContentAsString();
							if (text.Length > 1)
							{
								switch (text.Substring(0, 1))
								{
									case "+":
										{
											this.CenterLatitude = System.Convert.ToDouble(text.Substring(1));
											this.LatitudeHemisphere = 'N';
											this.LatitudeValid = true;
											break;
										}
									case "-":
										{
											this.CenterLatitude = System.Convert.ToDouble(text.Substring(1));
											this.LatitudeHemisphere = 'S';
											this.LatitudeValid = true;
											break;
										}
									default:
										{
											this.LatitudeValid = false;
											break;
										}
								}
							}
							break;
						// Same scheme as center_lat, with + mapping to 'E' and - to 'W'.
						case "center_lon":
							text = xmlReader.ReadElementContentAsString();
							if (text.Length > 1)
							{
								switch (text.Substring(0, 1))
								{
									case "+":
										{
											this.CenterLongitude = System.Convert.ToDouble(text.Substring(1));
											this.LongitudeHemisphere = 'E';
											this.LongitudeValid = true;
											break;
										}
									case "-":
										{
											this.CenterLongitude = System.Convert.ToDouble(text.Substring(1));
											this.LongitudeHemisphere = 'W';
											this.LongitudeValid = true;
											break;
										}
									default:
										{
											this.LongitudeValid = false;
											break;
										}
								}
							}
							break;
						// Magnitude keeps the value read even when it is out of range; only
						// MagnitudeValid, which needs 0 < M < 10, lets BuildSummaryText show it.
						case "magnitude":
							this.Magnitude = xmlReader.ReadElementContentAsDouble();
							if (this.Magnitude > 0 && this.Magnitude < 10)
							{
								this.MagnitudeValid = true;
							}
							break;
						// Valid depths run from 1 to 700 inclusive; 0 or anything deeper leaves
						// DepthValid false while Depth still holds the value.
						case "depth":
							this.Depth = xmlReader.ReadElementContentAsInt();
							if (this.Depth > 0 && this.Depth <= 700)
							{
								this.DepthValid = true;
							}
							break;
						case "comment":
						break;
						case "area_count":
						break;
						// The arrival is marked invalid only when it lies 9999 seconds or more
						// before now; an arrival three hours old gives -10800 and is rejected,
						// while future and recent past times stay valid.
						case "arrive_time":
						this.ArrivalTime = DateTime.ParseExact(xmlReader.ReadElementContentAsString(), "yyyyMMddHHmmss", AppEnvironment.InvariantCulture);
						var seconds = (int)(this.ArrivalTime - now).TotalSeconds;
						if (seconds <= -9999)
						{
							this.ArrivalTimeValid = false;
						}
						else
						{
							this.ArrivalTimeValid = true;
						}
						break;
						case "home_lon":
						break;
						case "home_lat":
						break;
						case "home_name":
						this.HomeName = xmlReader.ReadElementString();
						this.HomeNameSet = true;
						break;
						// Only texts of 6 to 8 characters are accepted. The part after the first
						// five characters (1 to 3 characters) is looked up in IntensityLevels, and
						// that index then selects the class, region text, sign and label. Any
						// other text clears MaxQuakeFound.
						case "max_quake":
							text = xmlReader.ReadElementContentAsString();
							if (text.Length > 5 && text.Length < 9 && AppEnvironment.IntensityLevels.ContainsKey(text = text.Substring(5, text.Length - 5)))
							{
								if (AppEnvironment.IntensityLevels.ContainsKey(text))
								{
									this.MaxQuakeFound = true;
									this.MaxQuakeIndex = AppEnvironment.IntensityLevels[text];
									this.MaxQuakeAreaIndex = AppEnvironment.IntensityClasses[MaxQuakeIndex];
									this.MaxQuakeRegion = AppEnvironment.IntensityClassTexts[MaxQuakeAreaIndex];
									this.MaxQuakeSymbol = AppEnvironment.IntensitySigns[MaxQuakeIndex];
									this.MaxQuakeIntensity = AppEnvironment.IntensityLabels[MaxQuakeIndex];
								}
							}
							else
							{
								this.MaxQuakeFound = false;
							}
							break;
						// Same decoding as max_quake, filling the Guess fields that CompareTo
						// sorts on and the summary shows.
						case "guess_quake":
							text = xmlReader.ReadElementContentAsString();
							if (text.Length > 5 && text.Length < 9 && AppEnvironment.IntensityLevels.ContainsKey(text = text.Substring(5, text.Length - 5)))
							{
								if (AppEnvironment.IntensityLevels.ContainsKey(text))
								{
									this.GuessQuakeFound = true;
									this.GuessQuakeIndex = AppEnvironment.IntensityLevels[text];
									this.GuessQuakeAreaIndex = AppEnvironment.IntensityClasses[GuessQuakeIndex];
									this.GuessQuakeRegion = AppEnvironment.IntensityClassTexts[GuessQuakeAreaIndex];
									this.GuessQuakeSymbol = AppEnvironment.IntensitySigns[GuessQuakeIndex];
									this.GuessQuakeIntensity = AppEnvironment.IntensityLabels[GuessQuakeIndex];
								}
							}
							else
							{
								GuessQuakeFound = false;
							}
							break;
						case "obs_time":
						this.ObservationTime = DateTime.ParseExact(xmlReader.ReadElementContentAsString(), "yyyyMMddHHmmss", AppEnvironment.InvariantCulture);
						this.ObservationTimeSet = true;
						break;
						// Starts a fresh entry so that the level from the previous area never
						// carries over.
						case "area_code":
						area = new AreaIntensity();
						area.AreaCode = xmlReader.ReadElementContentAsInt();
						break;
						// Texts over three characters are dropped without adding an entry, and an
						// unknown shorter text still adds the area with level 0. Add boxes a copy
						// of the struct, so later changes to area do not alter stored entries.
						case "max_shindo":
							text = xmlReader.ReadElementContentAsString();
							if (text.Length <= 3)
							{
								if (AppEnvironment.AreaIntensityLevels.ContainsKey(text))
								{
									area.IntensityLevel = AppEnvironment.AreaIntensityLevels[text];
								}
								else
								{
									area.IntensityLevel = 0;
								}
								this.AreaIntensities.Add(area);
								hasAreas = true;
							}
							break;
					}
				}
				catch (Exception)
				{
					// A bad value skips only this element; the finally block still runs, so moved
					// is set from the reader's position either way.
					continue;
				}
				finally
				{
					moved = xmlReader.LineNumber != line || xmlReader.LinePosition != position;
				}
				continue;
			}
			else if (xmlReader.NodeType == XmlNodeType.EndElement)
			{
				continue;
			}
		}
		}
		// Sorting groups the areas by descending level, so BuildSummaryText prints one heading per
		// level.
		if (this.AreaIntensities.Count > 0)
		{
			this.AreaIntensities.Sort();
		}
		if (hasAreas)
		{
			this.HasAreaIntensities = true;
		}
		// A cancel report drops its estimated intensity. The Guess fields are reset to the index 0
		// entries of the lookup tables and GuessQuakeFound goes false, so the summary shows the
		// intensity as unknown and CompareTo ranks the report at index 0.
		if (this.CancelFlagSet && this.CancelFlag != 0)
		{
			if (this.GuessQuakeFound)
			{
				this.GuessQuakeFound = false;
				this.GuessQuakeIndex = 0;
				this.GuessQuakeAreaIndex = AppEnvironment.IntensityClasses[this.GuessQuakeIndex];
				this.GuessQuakeRegion = AppEnvironment.IntensityClassTexts[this.GuessQuakeAreaIndex];
				this.GuessQuakeSymbol = AppEnvironment.IntensitySigns[this.GuessQuakeIndex];
				this.GuessQuakeIntensity = AppEnvironment.IntensityLabels[this.GuessQuakeIndex];
			}
		}
		// Stored last, so it is set only when no exception escaped the read loop.
		this.RawXml = xml;
	}

	/// <summary>
	/// Builds multi-line display text with CRLF line breaks, printing a fixed placeholder for each
	/// section whose flag is unset. The countdown reads the current clock, so calls made at
	/// different times produce different text.
	/// </summary>
	public string BuildSummaryText()
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("読み込み完了。\r\n");
		builder.Append("-------------------------------------------------------\r\n");
		if (this.JmaDrillSet && this.JmaDrillLevel != 0)
		{
			builder.Append("\u3000[訓練(気象庁)]\r\n");
		}
		else if (this.WniDrillSet && this.WniDrillLevel != 0)
		{
			builder.Append("\u3000[訓練]\r\n");
		}
		builder.Append("\u3000緊急地震速報: ");
		if (this.ArrivalTimeValid)
		{
			int seconds;

			// Negative seconds mean the arrival has passed: -3725 prints as 1 hour, 2 minutes and
			// 5 seconds ago, and -75 prints only minutes and seconds (1 and 15). Zero or a
			// positive count prints plain seconds remaining.
			seconds = GetSecondsUntilArrival();
			if (seconds < 0)
			{
				TimeSpan elapsed;

				elapsed = ToElapsedTime(seconds);

				if (elapsed.TotalHours >= 1)
				{
					builder.Append(((int)elapsed.TotalHours).ToString () + "時間");
					builder.Append(elapsed.Minutes.ToString() + "分");

				}
				else if (elapsed.TotalMinutes >= 1)
				{
					builder.Append(((int)elapsed.TotalMinutes).ToString () + "分");

				}
				builder.Append(elapsed.Seconds.ToString() + "秒前");
			}
			else
			{
				builder.Append(seconds.ToString() + "秒後");
			}
		}
		else
		{
			builder.Append("不明秒後");
		}
		// The estimated intensity prints as region text plus label, or as unknown when guess_quake
		// was not decoded or the report was cancelled.
		builder.Append("\u3000震度").Append(GuessQuakeFound ? GuessQuakeRegion + GuessQuakeIntensity : "不明").Append("\r\n");
		builder.Append("-------------------------------------------------------\r\n");
		// Prints a dash when report_no was absent; the suffix marks the report as cancel, final,
		// or both, based on CancelFlag and Status.
		builder.Append("\u3000[第").Append(this.ReportNumberSet ? this.ReportNumber.ToString() : "-").Append("報");
		if (this.CancelFlagSet && this.CancelFlag != 0)
		{
			if (StatusSet && Status != 0)
			{
				builder.Append("(キャンセル・最終報)");
			}
			else
			{
				builder.Append("(キャンセル報)");
			}
		}
		else if (StatusSet && Status != 0)
		{
			builder.Append("(最終報)");
		}
		else
		{
			builder.Append("");
		}
		builder.Append("]\r\n");
		builder.Append("\u3000震源: ").Append(CenterValid ? CenterName : "震央地名不明");
		// Coordinates print to one decimal place with their hemisphere letter, so 35.68 N, 139.77
		// E becomes (35.7N,139.8E); the dashed patterns stand in for invalid values.
		builder.Append("(").Append(LatitudeValid ? string.Format("{0:F1}{1}", CenterLatitude, LatitudeHemisphere) : "--.-N").Append(",").Append(LongitudeValid ? string.Format("{0:F1}{1}", CenterLongitude, LongitudeHemisphere) : "---.-E").Append(")").Append(DepthValid ? " " + Depth.ToString() + "km" : " 深度不明").Append("\r\n");
		builder.Append("\u3000マグニチュード: ").Append(MagnitudeValid ? Magnitude.ToString("F1") : "不明").Append("\r\n");
		builder.Append("\u3000最大震度: ").Append(MaxQuakeFound ? MaxQuakeRegion + MaxQuakeIntensity : "不明").Append("\r\n");
        builder.Append("\r\n");
		// This extra line and its blank line appear only when tsunami_potential was read as
		// nonzero.
		if (TsunamiPotentialSet && TsunamiPotential != 0)
		{
			builder.Append("\u3000(津波発生の可能性あり)\r\n");
        	builder.Append("\r\n");
        }
        builder.Append("\u3000[日時情報]\r\n");
		builder.Append("\u3000発生日時: ");
		if (this.ObservationTimeSet)
		{
			// Month, day and hour print without padding, while minute and second are padded to two
			// digits.
			builder.Append(string.Format("{0, 4}/{1}/{2} {3}:{4:00}:{5:00}", new object[]{this.ObservationTime.Year, this.ObservationTime.Month, this.ObservationTime.Day, this.ObservationTime.Hour, this.ObservationTime.Minute, this.ObservationTime.Second})).Append("\r\n");
		}
		else
		{
			builder.Append("----/--/-- --:--:--\r\n");
		}
		builder.Append("\u3000発報日時: ");
		if (this.AnnouncedTimeSet)
		{
			builder.Append(string.Format("{0, 4}/{1}/{2} {3}:{4:00}:{5:00}", new object[]{this.AnnouncedTime.Year, this.AnnouncedTime.Month, this.AnnouncedTime.Day, this.AnnouncedTime.Hour, this.AnnouncedTime.Minute, this.AnnouncedTime.Second})).Append("\r\n");
		}
		else
		{
			builder.Append("----/--/-- --:--:--\r\n");
		}
		builder.Append("\u3000到達日時: ");
		if (this.ArrivalTimeValid)
		{
			// Unlike the two lines above, no line break is added here; the area block or the lone
			// break below ends this line.
			builder.Append(string.Format("{0, 4}/{1}/{2} {3}:{4:00}:{5:00}", new object[]{this.ArrivalTime.Year, this.ArrivalTime.Month, this.ArrivalTime.Day, this.ArrivalTime.Hour, this.ArrivalTime.Minute, this.ArrivalTime.Second})).Append("");
		}
		else
		{
			builder.Append("----/--/-- --:--:--");
		}
		// Because AreaIntensities is sorted, a heading is emitted each time the level changes, and
		// names follow five per row: seven areas at one level print five names, a break, then two.
		if (this.HasAreaIntensities && this.AreaIntensities.Count > 0)
		{
			int lastLevel = -1;
			int column = 0;
			for (int index = 0;index < this.AreaIntensities.Count;index++)
			{
				if (((AreaIntensity)this.AreaIntensities[index]).IntensityLevel != lastLevel)
				{
					builder.Append("\r\n\r\n");
					builder.Append("\u3000[震度" + AppEnvironment.IntensityNames[((AreaIntensity)this.AreaIntensities[index]).IntensityLevel] + "]\r\n");
					lastLevel = ((AreaIntensity)this.AreaIntensities[index]).IntensityLevel;
					column = 0;
				}
				if (column > 4)
				{
					builder.Append("\r\n");
					column = 0;
				}
				builder.Append("\u3000").Append(AppEnvironment.AreaNames[((AreaIntensity)this.AreaIntensities[index]).AreaCode]).Append("");
				column++;
			}
			builder.Append("\r\n\r\n");
			builder.Append("\u3000※The Last 10-Secondの画面で着色されている地域名です。\r\n\u3000\u3000 そのため、気象庁発表の表記とは異なります。\r\n");
		}
		else
		{
			builder.Append("\r\n");
		}
		// The footer carries a drill marker under the same condition CompareTo uses to lower drill
		// reports.
		if ((this.JmaDrillSet && this.JmaDrillLevel != 0) || (this.WniDrillSet && this.WniDrillLevel != 0))
		{
			builder.Append("-----------------------------------[訓練]緊急地震速報--");
		}
		else
		{
			builder.Append("-----------------------------------------緊急地震速報--");
		}

		return builder.ToString();
	}


	/// <summary>
	/// Seconds from the adjusted clock (local time plus ReviseTimeOffset) to ArrivalTime, rounded
	/// up so any leftover fraction counts as a full second: 10.2 gives 11 and -0.5 gives 0.
	/// </summary>
	public int GetSecondsUntilArrival()
	{
		System.DateTime arrival;
		System.TimeSpan remaining;
		System.DateTime now;

		arrival = this.ArrivalTime;

		now = System.DateTime.Now;

		remaining = arrival - (now.AddSeconds(this.ReviseTimeSet ? this.ReviseTimeOffset : 0));

		return (int)Math.Ceiling(remaining.TotalSeconds);
	}


	/// <summary>
	/// Same offset and rounding, measured from the given time instead of DateTime.Now.
	/// </summary>
	public int GetSecondsUntilArrival(System.DateTime now)
	{

		return (int)Math.Ceiling((this.ArrivalTime - now.AddSeconds(this.ReviseTimeSet ? this.ReviseTimeOffset : 0)).TotalSeconds);
	}


	/// <summary>
	/// Unrounded seconds on the same adjusted clock; negative once the arrival has passed.
	/// </summary>
	public double GetExactSecondsUntilArrival()
	{
		System.DateTime arrival;
		System.TimeSpan remaining;
		System.DateTime now;

		arrival = this.ArrivalTime;

		now = System.DateTime.Now;



		remaining = arrival - (now.AddSeconds(this.ReviseTimeSet ? this.ReviseTimeOffset : 0));

		return (remaining.TotalSeconds);
	}


	public double GetExactSecondsUntilArrival(System.DateTime now)
	{

		return ((this.ArrivalTime - now.AddSeconds(this.ReviseTimeSet ? this.ReviseTimeOffset : 0)).TotalSeconds);
	}


	/// <summary>
	/// Milliseconds on the same adjusted clock, without rounding.
	/// </summary>
	public double GetMillisecondsUntilArrival()
	{
		System.DateTime arrival;
		System.TimeSpan remaining;
		System.DateTime now;

		arrival = this.ArrivalTime;

		now = System.DateTime.Now;
		remaining = arrival - (now.AddSeconds(this.ReviseTimeSet ? this.ReviseTimeOffset : 0));
		return remaining.TotalMilliseconds;
	}


	/// <summary>
	/// Local time shifted by ReviseTimeOffset, which is the same clock the countdown methods
	/// measure against.
	/// </summary>
	public System.DateTime GetAdjustedNow()
	{
		System.DateTime now;

		now = System.DateTime.Now;
		return now.AddSeconds(this.ReviseTimeSet ? this.ReviseTimeOffset : 0);
	}


	/// <summary>
	/// Converts a signed second count to its absolute value as a TimeSpan, so -90 gives 1 minute 30
	/// seconds; BuildSummaryText reads the hours, minutes and seconds from it.
	/// </summary>
	public TimeSpan ToElapsedTime(int seconds)
	{
		DateTime origin;
		origin = System.DateTime.MinValue;

		return origin.AddSeconds(seconds < 0 ? -seconds : seconds) - System.DateTime.MinValue;
	}
}

}
