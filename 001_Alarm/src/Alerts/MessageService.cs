using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// Shows the program's message boxes. With the option set, the box is shown above all other
	/// windows.
	/// </summary>
	public class MessageService
	{
		public enum MessageKind
		{
			Info,
			Warning,
			Error
		}

		public const string DefaultTitle = "緊急地震速報アラーム+";

		public void Show(string message)
		{
			Show(message, DefaultTitle, MessageKind.Info, false);
		}

		public void Show(string message, string title)
		{
			Show(message, title, MessageKind.Info, false);
		}

		public void Show(string message, string title, bool option)
		{
			Show(message, title, MessageKind.Info, option);
		}

		public void Show(string message, MessageKind kind)
		{
			Show(message, DefaultTitle, kind, false);
		}

		public void Show(string message, string title, MessageKind kind)
		{
			Show(message, title, kind, false);
		}

		public void Show(string message, string title, MessageKind kind, bool option)
		{
			MessageBoxIcon icon = kind == MessageKind.Error ? MessageBoxIcon.Error : kind == MessageKind.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
			if (!option)
			{
				MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
				return;
			}
			using (Form owner = new Form { TopMost = true, ShowInTaskbar = false })
			{
				MessageBox.Show(owner, message, title, MessageBoxButtons.OK, icon);
			}
		}
	}
}
