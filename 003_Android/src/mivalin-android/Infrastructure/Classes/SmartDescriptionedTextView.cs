/*
 * Shows a value between an optional localized prefix and postfix, sets a typeface span on the
 * value part only, and then fits the whole line to the view's width. Setting ValueText builds the
 * spanned string and then calls fitText, which either trims the text and adds an ellipsis or
 * shrinks the text size step by step. While the view has no measured width yet, it registers
 * itself as its own layout change listener so that fitting runs after layout. The base class's
 * setText hook is routed to ValueText, so text set that way takes the same path.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using static Android.Views.View;
using Java.Lang;
using Shared;
using String = System.String;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class SmartDescriptionedTextView : SmartScalableTextView, IOnLayoutChangeListener
    {
        private Typeface regularFont;
        private Typeface   boldFont;

        private string _prefix;

        /// <summary>
        /// Setting Prefix rebuilds the text through onLanguageChange only when Key is non-empty;
        /// otherwise the new prefix shows at the next ValueText assignment.
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set
            {
                _prefix = value;
                if (!String.IsNullOrEmpty(Key))
                    onLanguageChange();
            }
        }

        public string Postfix
        {
            get { return _postfix; }
            set
            {
                _postfix = value;
                if (!String.IsNullOrEmpty(Key))
                    onLanguageChange();
            }
        }

        /// <summary>
        /// When the value equals this string exactly, ValueText leaves the postfix out.
        /// </summary>
        public string ValueToIgnorePostfix { get; set; }

        private string _postfix;
        private SpannableString spannable;
        public bool bold { get; set; }

        /// <summary>
        /// The styled attribute array is recycled in finally, so it is released even if a read
        /// throws; the two fonts are loaded after the attributes are read.
        /// </summary>
        public SmartDescriptionedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var customFonts = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartDescriptionedTextView, 0, 0);
            try
            {
                bold = customFonts.GetBoolean(Resource.Styleable.SmartDescriptionedTextView_bold, false);
                Prefix = customFonts.GetString(Resource.Styleable.SmartDescriptionedTextView_prefix);
                Postfix = customFonts.GetString(Resource.Styleable.SmartDescriptionedTextView_postfix);
                ValueToIgnorePostfix = customFonts.GetString(Resource.Styleable.SmartDescriptionedTextView_valueToIgnorePostfix);
            }
            finally
            {
                customFonts.Recycle();
            }

            regularFont = FontsManager.Instance.getTypeFace(context, false);
            boldFont = FontsManager.Instance.getTypeFace(context, true);
        }

        public SmartDescriptionedTextView(Context context) : base(context)
        {

        }

        public SmartDescriptionedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        public string ValueText
        {
            get { return Text; }
            set
            {
                if (value == null)
                    value = "";
                // The localized prefix gets a trailing space and the localized postfix a leading
                // space: a prefix localizing to "Total", value "12" and a postfix localizing to
                // "kg" give "Total 12 kg".
                var prefix = (String.IsNullOrEmpty(Prefix) ? "" : LanguageUtils.LocalizedString(Prefix) + " ");
                var postfix = (value != ValueToIgnorePostfix && !String.IsNullOrEmpty(Postfix)) ? " " + LanguageUtils.LocalizedString(Postfix) : "";
                String text = prefix + value + postfix;
                spannable = new SpannableString(text);
                // The span covers only the value, so start equals the prefix length (0 with no
                // prefix); in the example start is 6 and end is 8, and prefix and postfix keep the
                // view's own typeface.
                int start = prefix?.Length != 0 ? prefix.Length : 0;
                int end = start + value.Length;
                spannable.SetSpan(new com.mivalin.android.core.sdk.Views.TextViews.SmartTypefaceSpan(regularFont,boldFont, bold),start, end, SpanTypes.ExclusiveExclusive);
                base.SetText(spannable, BufferType.Spannable);
                // A width of 0 means the view has not been measured and there is nothing to fit
                // against, so fitting waits for OnLayoutChange.
                if (base.MeasuredWidth == 0)
                {
                    AddOnLayoutChangeListener(this);
                    return;
                }

                fitText();
            }

        }

        /// <summary>
        /// The listener is removed first so that one deferred ValueText causes exactly one fit, not
        /// one on every later layout.
        /// </summary>
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight,
            int oldBottom)
        {
            RemoveOnLayoutChangeListener(this);
            fitText();
        }
        private void fitText()
        {
            if (shouldEllipsize())
            {
                ellipsize();
                return;
            }
            // Each pass cuts the size by 5 percent, for example 40 px to 38 to 36.1, until the
            // measured text is no wider than the available width; the result is applied in pixels.
            var textSize = TextSize;
            while (!isTextFits(Text, textSize))
                textSize *= 0.95f;
            SetTextSize(ComplexUnitType.Px, textSize);
        }
        private bool shouldEllipsize()
        {
            return Ellipsize != null && MaxLines == 1;
        }
        /// <summary>
        /// Only End truncation is done here: characters come off the end one at a time until the
        /// text plus "..." fits, then the ellipsis is appended with the same typeface span; for
        /// other modes the unchanged copy is set again. The builder copies spannable, so the
        /// value's span is kept.
        /// </summary>
        private void ellipsize()
        {
            if (shouldEllipsize())
            {
                var builder = new SpannableStringBuilder(spannable);
                if (!isTextFits(builder.ToString(), TextSize))
                {
                    if (Ellipsize == Android.Text.TextUtils.TruncateAt.End)
                    {
                        var ellipsizingText = "...";
                        while (builder.Length() > 0 && !isTextFits(builder?.ToString() + ellipsizingText, TextSize))
                            builder.Delete(builder.Length() - 1, builder.Length());
                        var ellipsizeString = new SpannableString(ellipsizingText);
                        ellipsizeString.SetSpan(
                            new com.mivalin.android.core.sdk.Views.TextViews.SmartTypefaceSpan(regularFont, boldFont, bold),
                            0, ellipsizingText.Length, SpanTypes.ExclusiveExclusive);
                        builder.Append(ellipsizeString);
                    }

                    base.SetText(builder, BufferType.Spannable);
                }
            }
        }

        /// <summary>
        /// Available width is the measured width minus left and right padding; the text is measured
        /// with a copy of the view's paint at the given size.
        /// </summary>
        private bool isTextFits(String text, float textSize)
        {
            var width = MeasuredWidth - (PaddingLeft + PaddingRight);
            return SmartTextUtils.CalculateTextViewWidth(text, textSize, new Android.Text.TextPaint(Paint)) <= width;
        }

        protected override void setText(string text)
        {
            ValueText = text;
        }
    }
}
