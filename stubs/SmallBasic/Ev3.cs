// Stand-in for the EV3 extension of Small Basic (SmallBasicEV3Extension) and the LEGO EV3
// brick it drives, a device that can't be had here. The brick is a text file: the path in
// the environment variable EV3_BRICK, else ev3-brick.txt in the current folder. Its first
// line is the reading of the sensor on port 1, 0 to 100, read anew on each ReadPercent,
// which takes 10 ms as the brick's answer does. No file, or "off" in it, means the brick
// is gone: the call throws, which ends the program. Each mode change and each tone is a
// line on the console; a tone lasts its duration.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.SmallBasic.Library;

namespace SmallBasicEV3Extension
{
    public static class Sensor
    {
        private static double last;

        public static void SetMode(Primitive port, Primitive mode)
        {
            Brick.Read();
            Console.WriteLine($"Sensor {port}: mode {mode}");
        }

        public static Primitive ReadPercent(Primitive port)
        {
            Thread.Sleep(10);
            string text = Brick.Read();
            // A file caught half written reads as the last value.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value)) last = Math.Max(0, Math.Min(100, value));
            return last;
        }
    }

    public static class Speaker
    {
        public static void Tone(Primitive volume, Primitive frequency, Primitive duration)
        {
            Brick.Read();
            Console.WriteLine($"Tone: volume {volume}, {frequency} Hz, {duration} ms");
            Thread.Sleep((int)duration.Number);
        }
    }

    internal static class Brick
    {
        internal static string Read()
        {
            string path = Environment.GetEnvironmentVariable("EV3_BRICK") ?? "ev3-brick.txt";
            string text = null;
            try { text = File.ReadAllText(path).Trim(); }
            catch (FileNotFoundException) { }
            if (text == null || text == "off") throw new IOException("EV3 brick not connected (" + Path.GetFullPath(path) + ")");
            return text;
        }
    }
}
