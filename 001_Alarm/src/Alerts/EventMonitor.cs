using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// Receives the commands other programs send to the alarm (the updater's "ExitForUpdate"):
	/// a named-pipe server on the channel the updater writes to, one message per connection, sent
	/// as UTF-8 text and ended by the client closing. Each message goes to the callback, on the
	/// thread of the window registered with NativeMethods.RegisterWindow when there is one.
	/// </summary>
	public class EventMonitor : IDisposable
	{
		public static string ChannelName = "eewa2_alarm_message_handler_u8O6GC8jt38SUV14NWMH1edWfHM33Yjy";

		public delegate void CommandHandler(string message);

		private readonly CommandHandler callback;
		private readonly string channel;
		private volatile bool stopping;

		public EventMonitor(CommandHandler callback)
		{
			this.callback = callback;
			channel = ChannelName;
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Listen()
		{
			while (!stopping)
			{
				try
				{
					using (NamedPipeServerStream server = new NamedPipeServerStream(channel, PipeDirection.In, 1))
					{
						server.WaitForConnection();
						string message;
						using (StreamReader reader = new StreamReader(server, new UTF8Encoding(false))) message = reader.ReadToEnd();
						if (!stopping) Dispatch(message);
					}
				}
				catch (Exception)
				{
					Thread.Sleep(200);
				}
			}
		}

		private void Dispatch(string message)
		{
			Control window = NativeMethods.Receiver;
			if (window != null && window.IsHandleCreated) window.BeginInvoke(callback, message);
			else callback(message);
		}

		/// <summary>
		/// Stops listening; the pending wait is ended by one last connection.
		/// </summary>
		public void Dispose()
		{
			stopping = true;
			try
			{
				using (NamedPipeClientStream client = new NamedPipeClientStream(".", channel, PipeDirection.Out)) client.Connect(1000);
			}
			catch (Exception) { }
		}
	}

	/// <summary>
	/// Hidden window on the program's UI thread; monitor commands are handed over through it.
	/// </summary>
	public class MessageWindow : Control
	{
		public MessageWindow()
		{
			Visible = false;
			CreateHandle();
		}
	}

	internal static class NativeMethods
	{
		public static Control Receiver;

		/// <summary>
		/// Makes the window the one monitor commands are run on.
		/// </summary>
		public static void RegisterWindow(IntPtr handle)
		{
			Receiver = Control.FromHandle(handle);
		}
	}
}
