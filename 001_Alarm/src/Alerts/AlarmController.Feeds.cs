using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// The two report feeds: A (wx, "L10S") sends XML documents, each ended by an empty line, that
	/// EarthquakeReport parses; B (wy, "SNP") sends a client's log lines, which EarthquakeReport2
	/// gathers into one report from its data line ("データ受信") until the line that displays it
	/// ("地震表示": shown as a pop-up, or cancelled).
	/// </summary>
	public partial class AlarmController
	{
		private readonly List<FeedReceiver> feeds = new List<FeedReceiver>();
		private readonly StringBuilder document = new StringBuilder();
		private EarthquakeReport2 pending;
		private bool pendingHandled;

		private void StartFeeds()
		{
			if (Settings.wx.cou) StartFeed("L10S", Settings.wx.cow, Settings.wx.cox, ReceivePrimaryLine);
			if (Settings.wy.etx) StartFeed("SNP", Settings.wy.etz, Settings.wy.eua, ReceiveSecondaryLine);
		}

		private void StartFeed(string name, IPAddress address, int port, Action<string> onLine)
		{
			if (address == null || port <= 0 || port > 65535)
			{
				WriteError(name + ": 配信サーバのIPアドレスまたはポート番号が設定されていません。");
				return;
			}
			lock (feeds) feeds.Add(new FeedReceiver(name, new IPEndPoint(address, port), onLine, OnFeedStateChanged));
		}

		private void OnFeedStateChanged(FeedReceiver feed)
		{
			WriteLog(feed.Name + ": " + feed.EndPoint + (feed.Connected ? " に接続しました。" : " に接続できません。" + FeedReceiver.RetryDelay / 1000 + "秒後に再接続します。"));
			bool all;
			string status = "";
			lock (feeds)
			{
				all = feeds.TrueForAll(f => f.Connected);
				foreach (FeedReceiver f in feeds) status += (status == "" ? "" : " / ") + f.Name + (f.Connected ? ": 接続中" : ": 切断");
			}
			if (AppStartup.Notifications == null || Stopped) return;
			Log.BeginInvoke(new MethodInvoker(() =>
			{
				if (Stopped) return;
				AppStartup.Notifications.SetConnected(all);
				AppStartup.Notifications.SetStatus(status);
			}));
		}

		private void StopFeeds()
		{
			lock (feeds) foreach (FeedReceiver feed in feeds) feed.Stop();
		}

		/// <summary>
		/// Feed A: lines up to an empty line make one document.
		/// </summary>
		internal void ReceivePrimaryLine(string line)
		{
			if (line.Trim() != "")
			{
				document.Append(line).Append('\n');
				return;
			}
			if (document.Length == 0) return;
			string xml = document.ToString();
			document.Length = 0;
			EarthquakeReport report = new EarthquakeReport();
			try
			{
				report.ParseReport(xml, DateTime.Now);
			}
			catch (Exception ex)
			{
				WriteError("L10S: 電文を読めませんでした。" + ex.Message);
				return;
			}
			HandleEew(new EewInfo(1, report));
		}

		/// <summary>
		/// Feed B: each line goes to its parser; the report is handed on when it is shown or
		/// cancelled.
		/// </summary>
		internal void ReceiveSecondaryLine(string line)
		{
			DateTime now = DateTime.Now;
			if (line.StartsWith("EQ") && line.Contains("データ受信: "))
			{
				pending = new EarthquakeReport2();
				pendingHandled = false;
				pending.ParseDataReceived(line, now);
			}
			else if (line.StartsWith("EQ") && line.Contains("地震情報: "))
			{
				if (pending == null) { pending = new EarthquakeReport2(); pendingHandled = false; }
				pending.ParseEarthquakeInfo(line, now);
			}
			else if (pending != null && (line.StartsWith("NM") || line.Contains("[DP]")))
			{
				bool cancelled = pendingHandled && pending.HasCancel && pending.Cancel;
				if (line.StartsWith("NM")) pending.ParseNoticeMessage(line, now);
				try
				{
					pending.ParseDisplayEvent(line, now);
				}
				catch (Exception ex)
				{
					WriteError("SNP: 地震表示を読めませんでした。" + ex.Message);
					return;
				}
				// Handed on once when shown, and again when a shown report is cancelled.
				bool cancel = pending.HasCancel && pending.Cancel;
				if ((pending.PopupShown || cancel) && (!pendingHandled || (cancel && !cancelled)))
				{
					pendingHandled = true;
					HandleEew(new EewInfo(2, (EarthquakeReport2)pending.Clone()));
				}
			}
		}
	}
}
