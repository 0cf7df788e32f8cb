/*
 * Alarm states numbered 0 to 3, so default(Enums.State) reads as NotSet.
 */
namespace Alarm
{
    #region Namespaces


    #endregion

    internal static partial class Enums
    {
        public enum State
        {
            NotSet = 0,
            Set = 1,
            GoingOff = 2,
            TurnedOff = 3,
        }
    }
}
