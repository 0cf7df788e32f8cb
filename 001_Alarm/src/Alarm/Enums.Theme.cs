/*
 * Nested in the partial static class Enums, so it is referenced as Enums.Theme; its thirteen
 * values run from 0 to 12 with no gaps, and Default is 0.
 */
namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum Theme
        {
            Default = 0,
            Classic = 1,
            Custom = 2,
            BlueBlast = 3,
            CrimsonClock = 4,
            DarkNight = 5,
            ElectricLemonade = 6,
            OhioNorthern = 7,
            OhioState = 8,
            Organic = 9,
            PurpleHaze = 10,
            Russell = 11,
            Tropical = 12,
        }
    }
}
