using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Alerts
{
	/// <summary>
	/// A connection to one report feed server: TCP to the address and port of its settings, read as
	/// UTF-8 text lines (LF or CRLF), each handed on as it arrives. When the connection cannot be
	/// made or drops, it tries again after RetryDelay milliseconds until stopped.
	/// </summary>
	internal class FeedReceiver
	{
		public static int RetryDelay = 5000;

		public readonly string Name;
		public readonly IPEndPoint EndPoint;
		private readonly Action<string> onLine;
		private readonly Action<FeedReceiver> onStateChanged;
		private volatile bool stopped;
		private TcpClient client;
		private bool? connected;

		public bool Connected { get { return connected == true; } }

		public FeedReceiver(string name, IPEndPoint endPoint, Action<string> onLine, Action<FeedReceiver> onStateChanged)
		{
			Name = name;
			EndPoint = endPoint;
			this.onLine = onLine;
			this.onStateChanged = onStateChanged;
			new Thread(Run) { IsBackground = true, Name = name }.Start();
		}

		private void Run()
		{
			while (!stopped)
			{
				try
				{
					using (client = new TcpClient())
					{
						client.Connect(EndPoint);
						SetConnected(true);
						using (StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false)))
						{
							string line;
							while (!stopped && (line = reader.ReadLine()) != null) onLine(line);
						}
					}
				}
				catch (Exception) { }
				if (stopped) break;
				SetConnected(false);
				Thread.Sleep(RetryDelay);
			}
		}

		private void SetConnected(bool value)
		{
			if (connected == value) return;
			connected = value;
			onStateChanged(this);
		}

		public void Stop()
		{
			stopped = true;
			TcpClient current = client;
			if (current != null) current.Close();
		}
	}
}
