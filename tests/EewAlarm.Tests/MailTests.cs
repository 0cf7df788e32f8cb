using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Alerts;
using Stubs.SmtpSink;
using Xunit;

namespace EewAlarm.Tests
{
	public class MailTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "eewa-mail-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		public static MailSection MailSettings(int port)
		{
			MailSection mail = new MailSection { bwf = true, bwg = "alarm@example.com", bwh = "a@example.com, b@example.com", bwi = "c@example.com", bwu = "127.0.0.1", bwv = port };
			mail.bwj = "<訓練>緊急地震速報 第<報>報 <推定震度>";
			mail.bwk = "震央 <震央> M<マグニチュード>\r\n<L10S>各地:<各地の震度></L10S><SNP>SNP</SNP>";
			return mail;
		}

		/// <summary>
		/// The saved message's envelope lines, subject and body, with the encoded parts decoded.
		/// </summary>
		public static string Decode(string eml)
		{
			string text = Regex.Replace(eml, @"=\?utf-8\?([BQ])\?([^?]*)\?=", m => Encoding.UTF8.GetString(m.Groups[1].Value.ToUpper() == "B" ? Convert.FromBase64String(m.Groups[2].Value)
				: Encoding.GetEncoding(28591).GetBytes(Regex.Replace(m.Groups[2].Value.Replace('_', ' '), "=([0-9A-F]{2})", h => ((char)Convert.ToInt32(h.Groups[1].Value, 16)).ToString()))), RegexOptions.IgnoreCase);
			int blank = text.IndexOf("\r\n\r\n");
			string body = text.Substring(blank + 4);
			if (Regex.IsMatch(text.Substring(0, blank), "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase)) body = Encoding.UTF8.GetString(Convert.FromBase64String(body));
			return text.Substring(0, blank) + "\r\n\r\n" + body;
		}

		[Fact]
		public void SendMail_FillsTheReportIntoSubjectAndBody_AndTheServerGetsIt()
		{
			AlarmController controller = new AlarmController(new AppModel(), new HistoryStore());
			using (SmtpSink sink = new SmtpSink(folder))
			{
				MailSection mail = MailSettings(sink.Port);
				mail.bwx = true; mail.bws = "user"; mail.bwt = Convert.ToBase64String(Encoding.UTF8.GetBytes("pass"));
				Assert.True(controller.SendMail(mail, AlarmProcess.NewReport()));
			}
			string saved = Decode(File.ReadAllText(Directory.GetFiles(folder)[0]));
			Assert.Contains("X-Envelope-To: a@example.com, b@example.com, c@example.com", saved);
			Assert.Contains("X-Auth-User: user", saved);
			Assert.DoesNotContain("Bcc", saved);
			Assert.Contains("緊急地震速報 第3報 5弱", saved);
			Assert.Contains("震央 東京都２３区 M5.1\r\n各地:東京都２３区(震度5弱)", saved);
			Assert.DoesNotContain("SNP", saved);
		}

		[Fact]
		public void SendMail_Failure_IsWrittenAsErrorAndReturnsFalse()
		{
			AlarmController controller = new AlarmController(new AppModel(), new HistoryStore());
			int port;
			using (SmtpSink sink = new SmtpSink(folder)) port = sink.Port;
			// The settings screen's test: an empty report, to a server that is not there.
			Assert.False(controller.SendMail(MailSettings(port), new EewInfo(1, new EarthquakeReport())));
			controller.Log.RequestRefresh();
			Assert.Contains("エラー: メールを送信できませんでした。", controller.Log.Controls[0].Text);
		}
	}
}
