/*
 * Upper bounds for numeric settings, paired by member name with Enums.Minimum.
 */
namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum Maximum
        {
            BeepsPerMinute = 300,
            /// <summary>
            /// 6 equals Enums.Fade.OneMinute, the highest fade index.
            /// </summary>
            FadeMusicTime = 6,
            MaxAutoSnoozes = 9,
            SnoozeTime = 60,
            /// <summary>
            /// 3 equals Enums.Update.OnceAMonth.
            /// </summary>
            UpdateOccurrence = 3,
            WindowOpacity = 100,
        }
    }
}
