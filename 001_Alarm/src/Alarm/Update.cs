/*
 * Update schedule choices numbered 0 to 3, the same span as the UpdateOccurrence bounds.
 */
namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum Update
        {
            EachStartup = 0,
            OnceADay = 1,
            OnceAWeek = 2,
            OnceAMonth = 3,
        }
    }
}
