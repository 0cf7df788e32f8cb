using System.Windows.Forms;

namespace Alarm
{
    /// <summary>
    /// Helpers shared by the alarm's windows.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Shows a message box with the icon of the message type. A Question asks Yes or No;
        /// every other type has an OK button.
        /// </summary>
        public static DialogResult DisplayMsg(Enums.MessageType type, string caption, string message)
        {
            MessageBoxIcon icon = MessageBoxIcon.None;
            switch (type)
            {
                case Enums.MessageType.Error: icon = MessageBoxIcon.Error; break;
                case Enums.MessageType.Exclamation: icon = MessageBoxIcon.Exclamation; break;
                case Enums.MessageType.Information: icon = MessageBoxIcon.Information; break;
                case Enums.MessageType.Question: icon = MessageBoxIcon.Question; break;
                case Enums.MessageType.Warning: icon = MessageBoxIcon.Warning; break;
            }

            return MessageBox.Show(message, caption,
                type == Enums.MessageType.Question ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, icon);
        }
    }
}
