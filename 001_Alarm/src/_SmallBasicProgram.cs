/*
 * Repeatedly sets sensor port 1 to mode 0, busy-waits until its percent reading drops to 25 or
 * below, then plays a tone, and loops forever.
 */
using Microsoft.SmallBasic.Library;

internal sealed class _SmallBasicProgram
{
    internal static void _Main()
    {
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
        while (true) {
            if (!Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((Microsoft.SmallBasic.Library.Primitive)"True")) {
                break;
            }
            SmallBasicEV3Extension.Sensor.SetMode((Microsoft.SmallBasic.Library.Primitive)1d, (Microsoft.SmallBasic.Library.Primitive)0d);
            // The empty body makes this a busy poll: a reading of 26 keeps waiting, while exactly
            // 25 ends the wait.
            while (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean((SmallBasicEV3Extension.Sensor.ReadPercent((Microsoft.SmallBasic.Library.Primitive)1d) > (Microsoft.SmallBasic.Library.Primitive)25d))) {
            }
            // If the reading stays at or below 25, the next pass skips the wait and the tone
            // sounds again.
            SmallBasicEV3Extension.Speaker.Tone((Microsoft.SmallBasic.Library.Primitive)100d, (Microsoft.SmallBasic.Library.Primitive)50d, (Microsoft.SmallBasic.Library.Primitive)500d);
        }
        Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
        Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
    }

    public _SmallBasicProgram()
    {
    }
}
