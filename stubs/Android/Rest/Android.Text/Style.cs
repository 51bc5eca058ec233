// Stand-in for the Android platform: Android.Text.Style spans, kept as plain values on the spanned text.
using Android.Graphics;

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        /// <summary>
        /// Android declares this abstract; here a span that does not override it leaves the paint
        /// unchanged.
        /// </summary>
        public virtual void UpdateDrawState(TextPaint tp) { }
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public virtual void UpdateMeasureState(TextPaint textPaint) { }
    }

    public class UnderlineSpan : CharacterStyle
    {
        public UnderlineSpan() { }
        public override void UpdateDrawState(TextPaint ds) { ds.Flags |= PaintFlags.UnderlineText; }
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public Color ForegroundColor { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.Color = ForegroundColor; }
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
        public override void UpdateDrawState(TextPaint ds) => Apply(ds);
        public override void UpdateMeasureState(TextPaint paint) => Apply(paint);
        /// <summary>
        /// Android also sets fake bold or a text skew when the created typeface lacks the wanted
        /// style; this stub only swaps the typeface.
        /// </summary>
        void Apply(TextPaint p) { p.SetTypeface(Typeface.Create(p.Typeface, (p.Typeface?.Style ?? TypefaceStyle.Normal) | Style)); }
    }

    public class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) : this(size, false) { }
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.TextSize = Dip ? Size * ds.Density : Size; }
        public override void UpdateMeasureState(TextPaint ds) => UpdateDrawState(ds);
    }

    public class RelativeSizeSpan : MetricAffectingSpan
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }
        public float SizeChange { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.TextSize *= SizeChange; }
        public override void UpdateMeasureState(TextPaint ds) => UpdateDrawState(ds);
    }

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public string Family { get; }
        public override void UpdateDrawState(TextPaint ds) { ds.SetTypeface(Typeface.Create(Family, ds.Typeface?.Style ?? TypefaceStyle.Normal)); }
        public override void UpdateMeasureState(TextPaint paint) => UpdateDrawState(paint);
    }
}
