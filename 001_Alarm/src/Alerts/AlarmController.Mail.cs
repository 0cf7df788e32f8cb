using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;

namespace Alerts
{
	/// <summary>
	/// Mail on a report, from the mail settings (MailSection): bwf send mail, bwg from, bwh to, bwi bcc
	/// (addresses separated by commas), bwj subject, bwk body; POP3 bwl user, bwm password (Base64),
	/// bwn server, bwo port; SMTP bws user, bwt password (Base64), bwu server, bwv port, bww
	/// security (0 none, 1 SSL/TLS), bwx SMTP authentication; bxa[intensity] mail on that estimated
	/// intensity (0-9, 10 unknown).
	/// </summary>
	public partial class AlarmController
	{
		/// <summary>
		/// Sends one mail about the report; true when the SMTP server took it. A failure is written
		/// through the error writer.
		/// </summary>
		public bool SendMail(MailSection mail, EewInfo info)
		{
			try
			{
				Dictionary<string, string> fields = ReportFields(info);
				using (MailMessage message = new MailMessage())
				{
					message.From = new MailAddress(mail.bwg);
					foreach (string address in mail.bwh.Split(',')) if (address.Trim() != "") message.To.Add(address.Trim());
					foreach (string address in mail.bwi.Split(',')) if (address.Trim() != "") message.Bcc.Add(address.Trim());
					message.SubjectEncoding = message.BodyEncoding = Encoding.UTF8;
					message.Subject = FillMailText(mail.bwj, info, fields).Replace("\r", "").Replace("\n", " ");
					message.Body = FillMailText(mail.bwk, info, fields);
					using (SmtpClient client = new SmtpClient(mail.bwu, mail.bwv))
					{
						client.EnableSsl = mail.bww == 1;
						client.Timeout = 15000;
						if (mail.bwx) client.Credentials = new NetworkCredential(mail.bws, Encoding.UTF8.GetString(Convert.FromBase64String(mail.bwt)));
						client.Send(message);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				WriteError("メールを送信できませんでした。" + ex.Message + (ex.InnerException != null ? " " + ex.InnerException.Message : ""));
				return false;
			}
		}

		/// <summary>
		/// The subject or body with the help text's place-holders filled in. Text inside
		/// &lt;L10S&gt;&lt;/L10S&gt; is kept only for the XML feed's reports, inside
		/// &lt;SNP&gt;&lt;/SNP&gt; only for the line feed's.
		/// </summary>
		private static string FillMailText(string text, EewInfo info, Dictionary<string, string> fields)
		{
			string own = info.SecondaryReport != null ? "SNP" : "L10S", other = own == "SNP" ? "L10S" : "SNP";
			text = Regex.Replace(text ?? "", "<" + other + ">.*?</" + other + ">", "", RegexOptions.Singleline);
			text = text.Replace("<" + own + ">", "").Replace("</" + own + ">", "");
			foreach (KeyValuePair<string, string> field in fields) text = text.Replace("<" + field.Key + ">", field.Value);
			return text;
		}

		/// <summary>
		/// The values of a report by the names the mail text and the announcement use.
		/// </summary>
		internal static Dictionary<string, string> ReportFields(EewInfo info)
		{
			const string unknown = "不明";
			Dictionary<string, string> f = new Dictionary<string, string>();
			List<string> areas = new List<string>();
			DateTime occurred, announced, arrival;
			bool hasOccurred, hasAnnounced, hasArrival, drill, tsunami;
			EarthquakeReport r = info.PrimaryReport;
			EarthquakeReport2 s = info.SecondaryReport;
			if (s != null)
			{
				f["名称"] = "";
				f["猶予時間"] = s.UseSArrival ? s.GetRemainingSeconds().ToString() : unknown;
				f["推定震度"] = s.HasIntensity ? s.IntensityText + s.IntensityLabel : unknown;
				f["震央"] = "震央地名不明";
				f["深さ"] = s.HasDepth ? s.Depth + "km" : unknown;
				f["マグニチュード"] = s.HasMagnitude ? s.Magnitude.ToString("F1") : unknown;
				f["最大震度"] = unknown;
				f["報"] = s.HasReportNo ? s.ReportNo.ToString() : "-";
				f["最終報"] = s.HasStatus && s.StatusCode != 0 ? "最終報" : "";
				f["キャンセル報"] = s.HasCancel && s.Cancel ? "キャンセル報" : "";
				f["震央緯度"] = s.HasLatitude ? string.Format("{0:F1}{1}", s.Latitude, s.LatitudeHemisphere) : unknown;
				f["震央経度"] = s.HasLongitude ? string.Format("{0:F1}{1}", s.Longitude, s.LongitudeHemisphere) : unknown;
				drill = (s.HasJmaTraining && s.JmaTrainingCode != 0) || (s.HasTraining && s.Training != 0);
				foreach (EarthquakeReport2.WarnAreaCode area in s.WarnAreas) areas.Add(AppEnvironment.WarningAreaNames.Name(area.AreaCode));
				tsunami = false;
				hasOccurred = s.HasOccTime; occurred = s.OccurrenceTime;
				hasAnnounced = s.HasAnnTime; announced = s.AnnounceTime;
				hasArrival = s.HasArrivalTime; arrival = s.ArrivalTime;
			}
			else
			{
				r = r ?? new EarthquakeReport();
				f["名称"] = r.HomeName ?? "";
				f["猶予時間"] = r.ArrivalTimeValid ? r.GetSecondsUntilArrival().ToString() : unknown;
				f["推定震度"] = r.GuessQuakeFound ? r.GuessQuakeRegion + r.GuessQuakeIntensity : unknown;
				f["震央"] = r.CenterValid ? r.CenterName : "震央地名不明";
				f["深さ"] = r.DepthValid ? r.Depth + "km" : unknown;
				f["マグニチュード"] = r.MagnitudeValid ? r.Magnitude.ToString("F1") : unknown;
				f["最大震度"] = r.MaxQuakeFound ? r.MaxQuakeRegion + r.MaxQuakeIntensity : unknown;
				f["報"] = r.ReportNumberSet ? r.ReportNumber.ToString() : "-";
				f["最終報"] = r.StatusSet && r.Status != 0 ? "最終報" : "";
				f["キャンセル報"] = r.CancelFlagSet && r.CancelFlag != 0 ? "キャンセル報" : "";
				f["震央緯度"] = r.LatitudeValid ? string.Format("{0:F1}{1}", r.CenterLatitude, r.LatitudeHemisphere) : unknown;
				f["震央経度"] = r.LongitudeValid ? string.Format("{0:F1}{1}", r.CenterLongitude, r.LongitudeHemisphere) : unknown;
				drill = (r.JmaDrillSet && r.JmaDrillLevel != 0) || (r.WniDrillSet && r.WniDrillLevel != 0);
				foreach (EarthquakeReport.AreaIntensity area in r.AreaIntensities) areas.Add(AppEnvironment.AreaNames[area.AreaCode] + "(震度" + AppEnvironment.IntensityNames[area.IntensityLevel] + ")");
				tsunami = r.TsunamiPotentialSet && r.TsunamiPotential != 0;
				hasOccurred = r.ObservationTimeSet; occurred = r.ObservationTime;
				hasAnnounced = r.AnnouncedTimeSet; announced = r.AnnouncedTime;
				hasArrival = r.ArrivalTimeValid; arrival = r.ArrivalTime;
			}
			f["訓練"] = drill ? "[訓練]" : "";
			f["訓練改行"] = drill ? "[訓練]\r\n" : "";
			f["各地の震度"] = string.Join(" ", areas);
			f["各地の震度改行"] = areas.Count > 0 ? string.Join("\r\n", areas) + "\r\n" : "";
			f["津波発生の可能性"] = tsunami ? "津波発生の可能性あり" : "";
			f["津波発生の可能性改行"] = tsunami ? "津波発生の可能性あり\r\n" : "";
			f["発生年月日"] = hasOccurred ? occurred.ToString("yyyy/M/d", AppEnvironment.InvariantCulture) : unknown;
			f["発生時刻"] = hasOccurred ? occurred.ToString("H:mm:ss", AppEnvironment.InvariantCulture) : unknown;
			f["発表年月日"] = hasAnnounced ? announced.ToString("yyyy/M/d", AppEnvironment.InvariantCulture) : unknown;
			f["発表時刻"] = hasAnnounced ? announced.ToString("H:mm:ss", AppEnvironment.InvariantCulture) : unknown;
			f["到達年月日"] = hasArrival ? arrival.ToString("yyyy/M/d", AppEnvironment.InvariantCulture) : unknown;
			f["到達時刻"] = hasArrival ? arrival.ToString("H:mm:ss", AppEnvironment.InvariantCulture) : unknown;
			return f;
		}
	}
}
