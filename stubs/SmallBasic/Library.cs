// Stand-in for the Small Basic runtime library (Microsoft.SmallBasic.Library), which no
// registry serves: the primitive value a compiled Small Basic program works with (text
// that reads as a number or as "True"/"False"), the text window and the program's start
// and end, only as far as the EV3 alarm program uses them.
using System;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    public struct Primitive
    {
        private readonly string text;

        private Primitive(string text) { this.text = text; }

        internal double Number
        {
            get { return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? n : 0; }
        }

        public static implicit operator Primitive(string text) { return new Primitive(text); }

        public static implicit operator Primitive(double number) { return new Primitive(number.ToString(CultureInfo.InvariantCulture)); }

        public static Primitive operator >(Primitive a, Primitive b) { return a.Number > b.Number ? "True" : "False"; }

        public static Primitive operator <(Primitive a, Primitive b) { return a.Number < b.Number ? "True" : "False"; }

        public static bool ConvertToBoolean(Primitive p) { return string.Equals(p.text, "True", StringComparison.OrdinalIgnoreCase); }

        public override string ToString() { return text ?? ""; }
    }

    public static class TextWindow
    {
        // The text window shows only once a program writes to it or reads from it; the
        // stand-in has no such members, so it is never visible and there is no pause.
        public static void PauseIfVisible() { }
    }
}

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram() { Console.WriteLine("Program started"); }

        public static void EndProgram() { Console.WriteLine("Program ended"); }
    }
}
