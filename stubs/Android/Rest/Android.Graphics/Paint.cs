// Stand-in for the Android platform: Android.Graphics Paint, Typeface, PorterDuff and colour filters as plain values.
using System;
using Android.Content.Res;
using Java.Lang;

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8, StrikeThruText = 16, FakeBoldText = 32 }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }
        /// <summary>
        /// ColorFilter is not copied here, unlike Android, whose copy constructor takes every
        /// attribute of the source, the colour filter included.
        /// </summary>
        public Paint(Paint paint)
        {
            if (paint == null) return;
            Flags = paint.Flags; Color = paint.Color; TextSize = paint.TextSize; StrokeWidth = paint.StrokeWidth;
            FakeBoldText = paint.FakeBoldText; TextAlign = paint.TextAlign; Typeface = paint.Typeface; PaintStyle = paint.PaintStyle;
        }

        public PaintFlags Flags { get; set; }
        public Color Color { get; set; } = Color.Black;
        public int Alpha { get => Color.A; set { var c = Color; c.A = (byte)value; Color = c; } }
        public float TextSize { get; set; } = 12f;
        public float StrokeWidth { get; set; }
        public bool FakeBoldText { get; set; }
        public bool AntiAlias { get => Flags.HasFlag(PaintFlags.AntiAlias); set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias; }
        public Align TextAlign { get; set; } = Align.Left;
        public Typeface Typeface { get; set; }
        public ColorFilter ColorFilter { get; set; }
        Style PaintStyle { get; set; } = Style.Fill;

        public Typeface SetTypeface(Typeface typeface) { Typeface = typeface; return typeface; }
        public void SetStyle(Style style) { PaintStyle = style; }
        public ColorFilter SetColorFilter(ColorFilter filter) { ColorFilter = filter; return filter; }

        // Text metrics of a plain monospaced approximation: each character 0.55 em wide.
        float CharWidth => TextSize * 0.55f;
        /// <summary>
        /// A null string measures 0 here, whereas Android's measureText throws
        /// IllegalArgumentException for it. Android also checks the range overloads against the
        /// text, and these overloads do not.
        /// </summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * CharWidth;
        public float MeasureText(string text, int start, int end) => (end - start) * CharWidth;
        public float MeasureText(ICharSequence text, int start, int end) => (end - start) * CharWidth;
        public float MeasureText(char[] text, int index, int count) => count * CharWidth;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            // The bounds come from fixed fractions of TextSize and the character count, not from
            // the glyph ink as on Android. At TextSize 20 with 3 characters, they are 0, -15, 33,
            // 5.
            bounds.Set(0, (int)-System.Math.Ceiling(TextSize * 0.75f), (int)System.Math.Ceiling((end - start) * CharWidth), (int)System.Math.Ceiling(TextSize * 0.25f));
        }

        public void GetTextBounds(char[] text, int index, int count, Rect bounds) => GetTextBounds(new string(text), index, index + count, bounds);

        /// <summary>
        /// These are fixed ratios of TextSize whatever the Typeface, where Android reads the
        /// metrics from the font.
        /// </summary>
        public FontMetrics GetFontMetrics() => new FontMetrics { Ascent = -0.93f * TextSize, Descent = 0.24f * TextSize, Top = -1.06f * TextSize, Bottom = 0.27f * TextSize };
        public float GetFontMetrics(FontMetrics metrics)
        {
            var m = GetFontMetrics();
            if (metrics != null) { metrics.Ascent = m.Ascent; metrics.Descent = m.Descent; metrics.Top = m.Top; metrics.Bottom = m.Bottom; }
            return m.Descent - m.Ascent;
        }

        public float Ascent() => GetFontMetrics().Ascent;
        public float Descent() => GetFontMetrics().Descent;

        public class FontMetrics : Java.Lang.Object
        {
            public float Ascent { get; set; }
            public float Descent { get; set; }
            public float Top { get; set; }
            public float Bottom { get; set; }
        }

        public sealed class Style : Java.Lang.Object
        {
            readonly string name;
            Style(string name) { this.name = name; }
            public static Style Fill { get; } = new Style("FILL");
            public static Style Stroke { get; } = new Style("STROKE");
            public override string ToString() => name;
        }

        public sealed class Align : Java.Lang.Object
        {
            readonly string name;
            Align(string name) { this.name = name; }
            public static Align Left { get; } = new Align("LEFT");
            public static Align Center { get; } = new Align("CENTER");
            public static Align Right { get; } = new Align("RIGHT");
            public override string ToString() => name;
        }
    }

    public class Typeface : Java.Lang.Object
    {
        Typeface(string familyName, TypefaceStyle style) { FamilyName = familyName; Style = style; }

        public string FamilyName { get; }
        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName ?? "sans-serif", style);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.FamilyName ?? "sans-serif", style);

        // A font file from the app's assets: kept by its path; a bold face is recognised by its name.
        public static Typeface CreateFromAsset(AssetManager mgr, string path) =>
            new Typeface(path, path != null && path.IndexOf("bold", StringComparison.OrdinalIgnoreCase) >= 0 ? TypefaceStyle.Bold : TypefaceStyle.Normal);


        public override string ToString() => $"Typeface({FamilyName}, {Style})";
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            readonly string name;
            Mode(string name) { this.name = name; }
            public static Mode Clear { get; } = new Mode("CLEAR");
            public static Mode SrcIn { get; } = new Mode("SRC_IN");
            public static Mode SrcAtop { get; } = new Mode("SRC_ATOP");
            public static Mode Multiply { get; } = new Mode("MULTIPLY");
            public static Mode Screen { get; } = new Mode("SCREEN");
            public override string ToString() => name;
        }
    }

    public class ColorFilter : Java.Lang.Object { }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }
}
