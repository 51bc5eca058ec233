/*
 * Shows a currency amount as one styled string. SmartCurrency parses the input, the text size
 * shrinks for long amounts, relative size spans make the decimals and the currency symbol smaller,
 * and a typeface span covers the whole string. Text, Money and SetTextSize all feed the Currency
 * setter, which rebuilds the spans from scratch. originalTextSize holds the unshrunk size in dp so
 * repeated resizes start from it instead of compounding.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Shared;
using Shared.MivaLin.Views.Converters;
using static Android.Text.Style.RelativeSizeSpan;
using String = System.String;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class SmartCurrencyTextView : Android.Widget.TextView
    {
        private bool bold;
        /// <summary>
        /// Multipliers of the text size for the decimal part and for the symbol, 0.8 and 0.75 by
        /// default.
        /// </summary>
        public float decimalScale { get; private set; }
        public float symbolScale { get; private set; }
        
        private bool resizeDecimal;
        /// <summary>
        /// The string length at which shrinking starts, 10 by default.
        /// </summary>
        private int resizeFromLength;
        
        float originalTextSize;

        private Typeface regularFont;
        private Typeface   boldFont;

        public SmartCurrencyTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var customFonts = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartCurrencyTextView, 0, 0);
            try
            {
                bold = customFonts.GetBoolean(Resource.Styleable.SmartCurrencyTextView_bold, false);
                // The default for resizeDecimal comes from the resolved IConfigurationFlag; the
                // attribute overrides it.
                var defaultResizeDecimal = SmartResolver.GetInstance<IConfigurationFlag>().shouldResizeDecimals();
                resizeDecimal = customFonts.GetBoolean(Resource.Styleable.SmartCurrencyTextView_resizeDecimal, defaultResizeDecimal);
                resizeFromLength = customFonts.GetInt(Resource.Styleable.SmartCurrencyTextView_resizeFromLength, 10);
                decimalScale = customFonts.GetFloat(Resource.Styleable.SmartCurrencyTextView_decimalScale, 0.8f);
                symbolScale = customFonts.GetFloat(Resource.Styleable.SmartCurrencyTextView_symbolScale, 0.75f);
                originalTextSize = PixelToDpiConverter.Convert(TextSize);
            }
            finally
            {
                customFonts.Recycle();
            }

            regularFont = FontsManager.Instance.getTypeFace(context, false);
            boldFont = FontsManager.Instance.getTypeFace(context, true);
        }

        public SmartCurrencyTextView(Context context) : this(context, null)
        {
        }


        protected SmartCurrencyTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        /// <summary>
        /// Records the new size as the dp base, then assigns Currency to itself so the current text
        /// is parsed and spanned again at the new size. resizeText calls base.SetTextSize directly,
        /// so it does not come back here or overwrite originalTextSize.
        /// </summary>
        public override void SetTextSize([GeneratedEnum] ComplexUnitType unit, float size)
        {
            base.SetTextSize(unit, size);
            originalTextSize = PixelToDpiConverter.Convert(TextSize);
            Currency = Currency;
        }
        
        public new string Text
        {
            get { return base.Text; }
            set { Currency = value; }
        }
        public double Money
        {
            get
            {
                // When Text does not parse, TryParse leaves value at 0, so Money returns 0.
                double.TryParse(Text, out var value);
                return value;
            }
            // The double is formatted with the current culture and then parsed again by the
            // Currency setter.
            set { Currency = value.ToString() ?? ""; }
        }

        public string Currency
        {
            get { return base.Text; }
            set
            {
                var currency = SmartCurrency.SmartParseCurrencyString(value);
                // Sizing uses the length of the parsed string, not of the raw input.
                resizeText(currency);
                var span = new SpannableString(currency);
                
                var smartCurrencyString = getSmartCurrencyString(currency);

                // The decimal and symbol ranges come from a SmartCurrencyString built with the
                // resizeDecimal flag and SmartCurrency.numberFormatInfo.
                var decimalRange = smartCurrencyString.GetDecimalRange();
                span.SetSpan(new RelativeSizeSpan(decimalScale), decimalRange.start, decimalRange.end, SpanTypes.ExclusiveExclusive);

                var symbolRange = smartCurrencyString.GetSymbolRange();
                span.SetSpan(new RelativeSizeSpan(symbolScale), symbolRange.start, symbolRange.end, SpanTypes.ExclusiveExclusive);

                span.SetSpan(new com.mivalin.android.core.sdk.Views.TextViews.SmartTypefaceSpan(regularFont,boldFont, bold),
                0, currency.Length, SpanTypes.ExclusiveExclusive);
                base.SetText(span, BufferType.Spannable);
            }
        }

        /// <summary>
        /// One 5 percent cut for each length from resizeFromLength up to the string length
        /// inclusive: with 10 and a 12-character string, i runs 10, 11, 12, giving 0.857375 times
        /// the original, so 20 dp becomes about 17.15 dp; shorter strings keep the original size.
        /// </summary>
        private void resizeText(String value)
        {
            var size = originalTextSize;
            for (int i = resizeFromLength; i <= value.Length; i++)
                size *= 0.95f;
            base.SetTextSize(ComplexUnitType.Dip, size);
        }
        
        public SmartCurrencyString getSmartCurrencyString(String text) {
                          return new SmartCurrencyString(text, resizeDecimal, SmartCurrency.numberFormatInfo);
               }

    }
}
