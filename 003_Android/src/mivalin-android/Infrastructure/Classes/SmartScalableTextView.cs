/*
 * Adds uniform auto-sizing between a minimum and maximum size kept in dp, and keeps a
 * width-limited view from staying wider than its text. The constructors read the maximum size and
 * minimum scale, then turn auto-size on. When the text gets shorter, the Text setter resets to the
 * maximum size so auto-size can grow it again. OnMeasure narrows an AtMost width to the widest
 * laid-out line and caches the last width and text size between passes to restore a larger size
 * when that width drops.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Shared;
using Java.Lang;
using String = System.String;
using System;
using Android.Support.V4.Widget;
using static Android.Support.V4.Widget.TextViewCompat;

namespace com.mivalin.android.core.sdk
{
    public class SmartScalableTextView : SmartTextView
    {
        /// <summary>
        /// maxTextSize is in dp; minFontScale is the fraction of it used as the auto-size minimum.
        /// </summary>
        private int maxTextSize;
        private float minFontScale;
        /// <summary>
        /// Cached from the previous AtMost measure pass; both are zeroed by any pass that is not
        /// AtMost or has no layout.
        /// </summary>
        private int lastMeasuredWidth = 0;
        private float lastTextSizePx = 0;


        public new string Text
        {
            get { return base.Text; }
            set
            {
                // Only when old and new text are both non-empty and the new one is shorter: the
                // size is set back to the maximum before assigning and auto-size is re-enabled
                // after, so shorter text starts from the largest size rather than the smaller one
                // chosen for longer text.
                if (!String.IsNullOrEmpty(Text) && !String.IsNullOrEmpty(value) && value.Length < Text.Length)
                {
                    resetTextSize();
                    base.Text = value;
                    initialize();
                    return;
                }

                base.Text = value;
            }
        }
        
        /// <summary>
        /// Turns auto-size off and sets the maximum size converted from dp to pixels; initialize
        /// must follow to turn auto-size back on.
        /// </summary>
        private void resetTextSize()
        {
            SetAutoSizeTextTypeWithDefaults(this, AutoSizeTextTypeNone);
            SetTextSize(ComplexUnitType.Px, DpiToPixelConverter.Convert(maxTextSize));
        }


        /// <summary>
        /// Without attributes, the maximum is the current text size in dp and the minimum scale is
        /// 0.5.
        /// </summary>
        public SmartScalableTextView(Context context) : base(context)
        {
            var size = TextSize;
            maxTextSize = (int)PixelToDpiConverter.Convert(size);
            minFontScale = 0.5f;
            initialize();
        }

        public SmartScalableTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var customFonts = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartScalableTextView, 0, 0);
            try
            {
                var size = customFonts.GetDimension(Resource.Styleable.SmartScalableTextView_maxTextSize, TextSize);
                maxTextSize = (int) PixelToDpiConverter.Convert(size);
                minFontScale = customFonts.GetFloat(Resource.Styleable.SmartScalableTextView_minFontScale, 0.5f);
            }
            finally
            {
                customFonts.Recycle();
            }
            initialize();
        }

        public SmartScalableTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        private void initialize()
        {
            // With maxTextSize 20 and scale 0.5 the range is 10 to 20 dp in 1 dp steps; the int
            // cast truncates, so 15 at 0.5 gives 7.
            SetAutoSizeTextTypeUniformWithConfiguration(this, (int)(maxTextSize * minFontScale), maxTextSize, 1, (int)ComplexUnitType.Dip);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.AtMost && Layout != null)
            {
                var widthSize = MeasureSpec.GetSize(widthMeasureSpec);
                // The widest line is rounded up, and compound padding adds the padding and any
                // compound drawables on both sides.
                var measuredWidth = (int)System.Math.Ceiling(getMaxLineWidth(Layout)) + CompoundPaddingLeft + CompoundPaddingRight;
                var hasChangedTextSize = false;
                // The width shrank since the last pass while auto-size dropped below the cached
                // size: the cached size and width are restored, with auto-size off so this measure
                // uses the fixed size.
                if (measuredWidth < MeasuredWidth && this.TextSize < lastTextSizePx)
                {
                    SetAutoSizeTextTypeWithDefaults(this, AutoSizeTextTypeNone);
                    SetTextSize(ComplexUnitType.Px, lastTextSizePx);
                    hasChangedTextSize = true;
                    measuredWidth = lastMeasuredWidth;
                }
                // The width is never more than the parent offers.
                widthMeasureSpec = MeasureSpec.MakeMeasureSpec(System.Math.Min(widthSize, measuredWidth),
                MeasureSpecMode.AtMost);
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
                lastMeasuredWidth = MeasuredWidth;
                // Auto-size is turned back on only after measuring at the restored size.
                if (hasChangedTextSize)
                {
                    initialize();
                }
                lastTextSizePx = TextSize;
                return;
            }

            lastMeasuredWidth = 0;
            lastTextSizePx = 0;
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

        }

        /// <summary>
        /// Loops over the view's LineCount, reading widths from the given layout; returns 0 when
        /// there are no lines.
        /// </summary>
        private float getMaxLineWidth(Android.Text.Layout layout)
        {
            float max_width = 0.0f;
            for (int i = 0; i < LineCount; i++)
            {
                if (layout.GetLineWidth(i) > max_width)
                {
                    max_width = layout.GetLineWidth(i);
                }
            }
            return max_width;
        }

        protected override void setText(string text)
        {
            Text = text;
        }
    }

}
