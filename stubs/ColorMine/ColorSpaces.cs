// Stand-in for ColorMine.ColorSpaces (colour-space conversion), only what the EEW alarm calls: Rgb -> Yxy.
// sRGB (0..255) is linearised, taken to CIE XYZ (D65, Y 0..100) and then to xyY.
using System;

namespace ColorMine.ColorSpaces
{
    public interface IColorSpace
    {
        void Initialize(Rgb color);
    }

    public class Rgb : IColorSpace
    {
        public double R { get; set; }
        public double G { get; set; }
        public double B { get; set; }

        public void Initialize(Rgb color) { R = color.R; G = color.G; B = color.B; }

        public T To<T>() where T : IColorSpace, new()
        {
            T result = new T();
            result.Initialize(this);
            return result;
        }
    }

    public class Yxy : IColorSpace
    {
        public double Y1 { get; set; }
        public double X { get; set; }
        public double Y2 { get; set; }

        public void Initialize(Rgb color)
        {
            double r = Linear(color.R), g = Linear(color.G), b = Linear(color.B);
            double x = (r * 0.4124 + g * 0.3576 + b * 0.1805) * 100;
            double y = (r * 0.2126 + g * 0.7152 + b * 0.0722) * 100;
            double z = (r * 0.0193 + g * 0.1192 + b * 0.9505) * 100;
            double sum = x + y + z;
            Y1 = y;
            X = sum == 0 ? 0 : x / sum;
            Y2 = sum == 0 ? 0 : y / sum;
        }

        private static double Linear(double channel)
        {
            double c = channel / 255d;
            return c > 0.04045 ? Math.Pow((c + 0.055) / 1.055, 2.4) : c / 12.92;
        }
    }
}
