/*
 * A text span that applies one of two supplied typefaces, chosen by the bold flag given at
 * construction. The same typeface is set during measuring and during drawing, so the measured
 * width matches the rendered text.
 */
using Android.Text.Style;
using Android.Graphics;
using Android.Text;
using Android.Runtime;

namespace com.mivalin.android.core.sdk.Views.TextViews
{
    public class SmartTypefaceSpan : TypefaceSpan
    {
        private bool bold;
        private Typeface regularFont;
        private Typeface boldFont;

        public SmartTypefaceSpan(Typeface regularFont, Typeface boldFont, bool bold) : base("")
        {
            this.regularFont = regularFont;
            this.boldFont = boldFont;
            this.bold = bold;
        }

        public override void UpdateDrawState(Android.Text.TextPaint ds)
        {
            applyCustomTypeFace(ds);
        }
        
        public override void UpdateMeasureState(TextPaint paint)
        {
            applyCustomTypeFace(paint);
        }

        private void applyCustomTypeFace(Paint paint)
        {
            // FakeBoldText follows the flag too. A bold span therefore gets synthetic emboldening
            // on top of boldFont, and a regular span has it switched off.
            paint.FakeBoldText = bold;
            paint.SetTypeface(bold ? boldFont : regularFont);
        }
    }
}
