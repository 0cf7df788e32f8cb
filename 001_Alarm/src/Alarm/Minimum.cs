/*
 * Lower bounds matching Enums.Maximum by name; for example, SnoozeTime spans 2 to 60.
 */
namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum Minimum
        {
            BeepsPerMinute = 60,
            /// <summary>
            /// 0 equals Enums.Fade.FiveSeconds, the lowest fade index.
            /// </summary>
            FadeMusicTime = 0,
            MaxAutoSnoozes = 1,
            SnoozeTime = 2,
            UpdateOccurrence = 0,
            WindowOpacity = 10,
        }
    }
}
