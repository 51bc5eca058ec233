// Stand-in for the Android platform: Android.Graphics.Color as a plain ARGB value.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        uint argb;

        public Color(int argb) { this.argb = (uint)argb; }
        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }
        public Color(byte r, byte g, byte b, byte a) { argb = ((uint)a << 24) | ((uint)r << 16) | ((uint)g << 8) | b; }
        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b) { }
        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a) { }

        public byte A { get => (byte)(argb >> 24); set => argb = (argb & 0x00FFFFFF) | ((uint)value << 24); }
        public byte R { get => (byte)(argb >> 16); set => argb = (argb & 0xFF00FFFF) | ((uint)value << 16); }
        public byte G { get => (byte)(argb >> 8); set => argb = (argb & 0xFFFF00FF) | ((uint)value << 8); }
        public byte B { get => (byte)argb; set => argb = (argb & 0xFFFFFF00) | value; }

        public int ToArgb() => (int)argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        // "#RRGGBB", "#AARRGGBB" or a colour name, as android.graphics.Color.parseColor accepts.
        public static Color ParseColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString)) throw new ArgumentException("Unknown color");
            if (colorString[0] == '#')
            {
                var hex = colorString.Substring(1);
                if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) throw new ArgumentException("Unknown color");
                if (hex.Length == 6) return new Color((int)(v | 0xFF000000));
                if (hex.Length == 8) return new Color((int)v);
                throw new ArgumentException("Unknown color");
            }
            // Only these twelve names are known here; Android's parseColor also accepts others
            // such as grey, navy and teal.
            switch (colorString.ToLowerInvariant())
            {
                case "black": return Black;
                case "darkgray": return DarkGray;
                case "gray": return Gray;
                case "lightgray": return LightGray;
                case "white": return White;
                case "red": return Red;
                case "green": return Green;
                case "blue": return Blue;
                case "yellow": return Yellow;
                case "cyan": return Cyan;
                case "magenta": return Magenta;
                case "transparent": return Transparent;
            }
            throw new ArgumentException("Unknown color");
        }

        public static Color HSVToColor(float[] hsv) => HSVToColor(255, hsv);

        public static Color HSVToColor(int alpha, float[] hsv)
        {
            float h = ((hsv[0] % 360) + 360) % 360, s = Math.Clamp(hsv[1], 0, 1), v = Math.Clamp(hsv[2], 0, 1);
            float c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c;
            float r, g, b;
            if (h < 60) { r = c; g = x; b = 0; }
            else if (h < 120) { r = x; g = c; b = 0; }
            else if (h < 180) { r = 0; g = c; b = x; }
            else if (h < 240) { r = 0; g = x; b = c; }
            else if (h < 300) { r = x; g = 0; b = c; }
            else { r = c; g = 0; b = x; }
            return new Color((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255), alpha);
        }

        public static implicit operator int(Color c) => c.ToArgb();
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => (int)argb;
        public override string ToString() => "#" + argb.ToString("X8");

        static Color Named(uint v) => new Color((int)v);
        public static Color Transparent => Named(0x00000000);
        public static Color Black => Named(0xFF000000);
        public static Color White => Named(0xFFFFFFFF);
        public static Color Red => Named(0xFFFF0000);
        public static Color Green => Named(0xFF00FF00);
        public static Color Blue => Named(0xFF0000FF);
        public static Color Yellow => Named(0xFFFFFF00);
        public static Color Cyan => Named(0xFF00FFFF);
        public static Color Magenta => Named(0xFFFF00FF);
        public static Color Gray => Named(0xFF888888);
        public static Color DarkGray => Named(0xFF444444);
        public static Color LightGray => Named(0xFFCCCCCC);
        public static Color AntiqueWhite => Named(0xFFFAEBD7);
    }
}
