/*
 * Message kinds numbered 0 to 5 in alphabetical order, so None is 3 rather than 0.
 */
namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum MessageType
        {
            Error = 0,
            Exclamation = 1,
            Information = 2,
            None = 3,
            Question = 4,
            Warning = 5,
        }
    }
}
