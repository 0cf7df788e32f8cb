namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum Fade
        {
            /// <summary>
            /// FiveSeconds is 0 and OneMinute is 6.
            /// </summary>
            FiveSeconds = 0,
            TenSeconds = 1,
            FifteenSeconds = 2,
            TwentySeconds = 3,
            ThirtySeconds = 4,
            FortyFiveSeconds = 5,
            OneMinute = 6,
        };
    }
}
