// Stand-in for netDxf's document, base object, vectors, colour and lineweight types: only what
// SurferBuddy's DxfActionObject calls, written from those calls.
using System;
using System.Drawing;

namespace netDxf
{
    /// <summary>
    /// A drawing read from an ASCII DXF file: its layers and the model space as one block.
    /// </summary>
    public class DxfDocument
    {
        public Tables.Layers Layers { get; } = new Tables.Layers();

        /// <summary>
        /// Reads the file at path; null when it is not an ASCII DXF file.
        /// </summary>
        public static DxfDocument Load(string path)
        {
            return DxfReader.Read(path);
        }
    }

    public class DxfObject
    {
    }

    public struct Vector2
    {
        public double X;
        public double Y;

        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Vector3
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// Line weight in hundredths of a millimetre; the negative values defer to layer or block.
    /// </summary>
    public enum Lineweight
    {
        Default = -3,
        ByBlock = -2,
        ByLayer = -1,
    }

    /// <summary>
    /// A DXF colour: an AutoCAD colour index (1-255) or a true colour.
    /// </summary>
    public class AciColor
    {
        private readonly Color color;

        public AciColor(short index)
        {
            color = IndexColor(index);
        }

        public AciColor(Color trueColor)
        {
            color = trueColor;
        }

        public Color ToColor()
        {
            return color;
        }

        /// <summary>
        /// 1-9 are the named colours; 10-249 run round the hue circle in 15 degree steps, ten to a
        /// hue (five brightnesses, each full and half saturated); 250-255 are greys.
        /// </summary>
        private static Color IndexColor(short index)
        {
            switch (index)
            {
                case 1: return Color.FromArgb(255, 0, 0);
                case 2: return Color.FromArgb(255, 255, 0);
                case 3: return Color.FromArgb(0, 255, 0);
                case 4: return Color.FromArgb(0, 255, 255);
                case 5: return Color.FromArgb(0, 0, 255);
                case 6: return Color.FromArgb(255, 0, 255);
                case 8: return Color.FromArgb(128, 128, 128);
                case 9: return Color.FromArgb(192, 192, 192);
            }
            if (index >= 250 && index <= 255)
            {
                int[] greys = { 51, 80, 105, 130, 190, 255 };
                int g = greys[index - 250];
                return Color.FromArgb(g, g, g);
            }
            if (index < 10 || index > 255)
                return Color.FromArgb(255, 255, 255);

            double hue = (index - 10) / 10 * 15.0;
            int step = index % 10;
            double value = new[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[step / 2];
            double saturation = step % 2 == 0 ? 1.0 : 0.5;
            return FromHsv(hue, saturation, value);
        }

        private static Color FromHsv(double hue, double saturation, double value)
        {
            double c = value * saturation;
            double x = c * (1 - Math.Abs(hue / 60 % 2 - 1));
            double m = value - c;
            double r = 0, g = 0, b = 0;
            switch ((int)(hue / 60) % 6)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                case 5: r = c; b = x; break;
            }
            return Color.FromArgb((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
        }
    }
}
