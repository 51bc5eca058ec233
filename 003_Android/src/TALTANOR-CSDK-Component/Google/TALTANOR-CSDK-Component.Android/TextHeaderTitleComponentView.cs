/*
 * Defines three header title views for the IHeaderView interface. The text view forwards TitleKey
 * to its scalable text view. The currency view forwards TotalVatIncludedPrice to its currency
 * view's Money and just stores the other values. The external-totals view shows amounts including
 * VAT, excluding VAT and discount, each with a label. Its setters store the value, format it into
 * the matching currency view and, when the shown text changes, recompute font sizes. A one-shot
 * global-layout listener runs the first sizing pass once the view has a measured size. Sizing
 * starts the main amount at 72, sets the secondary amounts to 0.8 and the labels to 0.75 of that,
 * and shrinks all three by 5% until the main column fits.
 */
using System;

using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core.sdk
{
    public class TextHeaderTitleComponentView : Android.Support.Constraints.ConstraintLayout, Shared.IHeaderView
    {
        /// <summary>
        /// Stored only. This view displays none of these totals.
        /// </summary>
        public double TotalVatIncludedPrice { get; set; }
        public double TotalVatExcludedPrice { get; set; }
        public double TotalDiscount { get; set; }

        /// <summary>
        /// Reads and writes go straight to titleTextView, which only the Context constructor sets.
        /// </summary>
        public string TitleKey
        {
            get
            {
                return titleTextView.Key;
            }
            set
            {
                titleTextView.Key = value;
            }
        }

        public SmartScalableTextView titleTextView { get; private set; }

        public TextHeaderTitleComponentView(Context context) : base(context)
        {
            Android.Views.LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_title_component_text, this, true);
            titleTextView = FindViewById<SmartScalableTextView>(Resource.Id.titleTextView);

            FontsManager.Instance.overrideFont(titleTextView, false);
        }

        public TextHeaderTitleComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public TextHeaderTitleComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        protected TextHeaderTitleComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
    }

    public class CurrencyHeaderTitleComponentView : Android.Support.Constraints.ConstraintLayout, Shared.IHeaderView
    {
        /// <summary>
        /// Backed entirely by the currency view's Money, so getting and setting need that view,
        /// which only the Context constructor creates.
        /// </summary>
        public double TotalVatIncludedPrice
        {
            get
            {
                return currencyTextView.Money;
            }
            set
            {
                currencyTextView.Money = value;
            }
        }

        public double TotalVatExcludedPrice { get; set; }

        public double TotalDiscount { get; set; }

        public string TitleKey { get; set; }

        public SmartCurrencyTextView currencyTextView { get; private set; }

        public CurrencyHeaderTitleComponentView(Context context) : base(context)
        {
            Android.Views.LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_title_component_currency, this, true);
            currencyTextView = FindViewById<SmartCurrencyTextView>(Resource.Id.titleCurrencyView);

            FontsManager.Instance.overrideFont(currencyTextView, false);
        }

        public CurrencyHeaderTitleComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public CurrencyHeaderTitleComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        protected CurrencyHeaderTitleComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
    }

    public class ExternalTotalsHeaderTitleComponentView : Android.Support.Constraints.ConstraintLayout, IBasketCalculationTotalsView, Shared.IHeaderView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Margin units subtracted from the measured width: two when the discount column shows,
        /// four when it is hidden.
        /// </summary>
        private int headerMargin = 6;
        private float secondaryScale = 0.8f;
        private float labelsScale = 0.75f;
        /// <summary>
        /// Starting text size for the main amount. It is applied as pixels and only ever shrinks
        /// from here.
        /// </summary>
        private float mainTextMaxSize = 72f;

        private double _totalVatIncludedPrice;
        public double TotalVatIncludedPrice
        {
            get
            {
                return _totalVatIncludedPrice;
            }
            // Before the child views exist, the value is only stored. Otherwise it is formatted
            // and may trigger a resize.
            set
            {
                _totalVatIncludedPrice = value;

                if (totalVatIncludedTextView != null)
                {
                    setCurrencyText(totalVatIncludedTextView, value);
                }
            }
        }

        private double _totalVatExcludedPrice;
        public double TotalVatExcludedPrice
        {
            get
            {
                return _totalVatExcludedPrice;
            }
            set
            {
                _totalVatExcludedPrice = value;

                if (totalVatExcludedTextView != null)
                {
                    setCurrencyText(totalVatExcludedTextView, value);
                }
            }
        }

        private double _totalDiscount;
        public double TotalDiscount
        {
            get
            {
                return _totalDiscount;
            }
            set
            {
                _totalDiscount = value;

                if (discountLayout != null)
                {
                    // Any nonzero discount, including a negative one, shows the row, and exactly 0
                    // hides it with Gone. This runs before setCurrencyText so that the resize sees
                    // the new visibility.
                    discountLayout.Visibility = (value.CompareTo(0) != 0 ? ViewStates.Visible : ViewStates.Gone);
                }


                if (totalDiscountTextView != null)
                {
                    setCurrencyText(totalDiscountTextView, value);
                }
            }
        }

        public string TitleKey { get; set; }

        private SmartTextView updatingTotalsTextView;
        private SmartCurrencyTextView totalVatExcludedTextView;
        private TextView vatExcluded;
        private SmartCurrencyTextView totalDiscountTextView;
        private TextView discount;
        private SmartCurrencyTextView totalVatIncludedTextView;
        private TextView vatIncluded;

        private ViewGroup discountLayout;
        private ViewGroup vatIncludedLayout;
        private ViewGroup vatExcludedLayout;


        public ExternalTotalsHeaderTitleComponentView(Context context) : base(context)
        {
            Android.Views.LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_title_component_external_totals, this, true);

            updatingTotalsTextView = FindViewById<SmartTextView>(Resource.Id.updatingTotalsTextView);
            totalVatExcludedTextView = FindViewById<SmartCurrencyTextView>(Resource.Id.totalVatExcludedTextView);
            vatExcluded = FindViewById<TextView>(Resource.Id.vatExcluded);
            totalDiscountTextView = FindViewById<SmartCurrencyTextView>(Resource.Id.totalDiscountTextView);
            discount = FindViewById<TextView>(Resource.Id.discount);
            totalVatIncludedTextView = FindViewById<SmartCurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            vatIncluded = FindViewById<TextView>(Resource.Id.vatIncluded);
            
            discountLayout = FindViewById<ViewGroup>(Resource.Id.discountLayout);
            vatIncludedLayout = FindViewById<ViewGroup>(Resource.Id.totalIncludeLayout);
            vatExcludedLayout = FindViewById<ViewGroup>(Resource.Id.totalExcludeLayout);

            // Applies FontsManager's font to the value and label views and to the discount layout.
            FontsManager.Instance.overrideFonts(new System.Collections.Generic.List<View>()
            {
                updatingTotalsTextView, totalVatExcludedTextView, vatExcluded, totalDiscountTextView, discount, totalVatIncludedTextView, vatIncluded, discountLayout
            }, false);

            // Widths are zero until the first layout pass, so sizing waits for this listener.
            ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public ExternalTotalsHeaderTitleComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public ExternalTotalsHeaderTitleComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        protected ExternalTotalsHeaderTitleComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
        }

        public SmartCurrencyTextView getTotalVatIncludedTextView()
        {
            return totalVatIncludedTextView;
        }

        public SmartTextView getUpdatingTotalsTextView()
        {
            return updatingTotalsTextView;
        }

        public SmartCurrencyTextView getTotalVatExcludedTextView()
        {
            return totalVatExcludedTextView;
        }

        public SmartCurrencyTextView getTotalDiscountTextView()
        {
            return totalDiscountTextView;
        }

        public TextView getVatIncludedTextView()
        {
            return vatIncluded;
        }

        public TextView getVatExcludedTextView()
        {
            return vatExcluded;
        }

        public TextView getDiscountTextView()
        {
            return discount;
        }

        public System.Collections.Generic.List<View> getTotalsLayouts()
        {
            // Builds a new list on each call, in the order discount, VAT excluded, VAT included.
            return new System.Collections.Generic.List<View>() { discountLayout, vatExcludedLayout, vatIncludedLayout };
        }

        #region Totals Calculation Logic
        /// <summary>
        /// Math.Round rounds midpoints to even, so 2.125 becomes "2.12", and ToString follows the
        /// current culture. Only when the parsed form differs from the view's Currency is the
        /// rounded string assigned and the layout refreshed.
        /// </summary>
        private void setCurrencyText(SmartCurrencyTextView tv, double value)
        {
            string roundedCurrency = System.Math.Round(value, 2).ToString() ?? "";
            string newCurrency = SmartCurrency.SmartParseCurrencyString(roundedCurrency);

            if (!newCurrency.Equals(tv.Currency))
            {
                tv.Currency = roundedCurrency;
                refreshTotalsLayout();
            }
        }

        private void refreshTotalsLayout()
        {
            // The width comes from the main amount's grandparent. Before measuring it is 0, and
            // the method returns leaving all sizes as they were.
            float layoutMeasuredWidth = PixelToDpiConverter.Convert((getTotalVatIncludedTextView().Parent.Parent as ViewGroup).MeasuredWidth);

            if (layoutMeasuredWidth.CompareTo(0f) <= 0)
            {
                return;
            }

            bool discountActive = (discountLayout.Visibility == ViewStates.Visible);

            // The main column's height limit is the measured height of the main amount's direct
            // parent.
            float totalIncludeMaxSize = PixelToDpiConverter.Convert((getTotalVatIncludedTextView().Parent as ViewGroup).MeasuredHeight);

            // For example, a width of 300 gives 300 − 12 = 288 with a discount and 300 − 24 = 276
            // without.
            float totalIncludeAvailableWidth =
                layoutMeasuredWidth - (discountActive ? headerMargin * 2 : headerMargin * 4);

            float totalIncludeCurrentSize = mainTextMaxSize;
            float totalExcludeCurrentSize = totalIncludeCurrentSize * secondaryScale;
            float labelsCurrentSize = totalIncludeCurrentSize * labelsScale;

            // Each column is as wide as the wider of its amount and its label. This flag records
            // which one set the main column's width.
            bool isTotalIncludeLongest = true;

            float totalIncludeWidth =
                    calculateTextWidth(getTotalVatIncludedTextView(), totalIncludeCurrentSize);
            float totalIncludeLabelWidth = calculateTextWidth(getVatIncludedTextView(), labelsCurrentSize);
            if (totalIncludeWidth < totalIncludeLabelWidth)
            {
                totalIncludeWidth = totalIncludeLabelWidth;
                isTotalIncludeLongest = false;
            }

            float totalExcludeWidth =
                    calculateTextWidth(getTotalVatExcludedTextView(), totalExcludeCurrentSize);
            float totalExcludeLabelWidth = calculateTextWidth(getVatExcludedTextView(), labelsCurrentSize);
            if (totalExcludeWidth < totalExcludeLabelWidth)
            {
                totalExcludeWidth = totalExcludeLabelWidth;
            }

            // The discount column counts toward the total only while its row is visible.
            float totalDiscountWidth = 0;
            if (discountActive)
            {
                totalDiscountWidth = calculateTextWidth(getTotalDiscountTextView(),
                        totalExcludeCurrentSize);
                float discountLabelWidth = 0;
                discountLabelWidth = calculateTextWidth(getDiscountTextView(), labelsCurrentSize); 
                if (totalDiscountWidth < discountLabelWidth)
                {
                    totalDiscountWidth = discountLabelWidth;
                }
            }

            // For example, columns of 120 and 90 with no discount give a 57.14% share, so 276
            // available becomes floor(2.76 × 57.14) = 157.
            float totalSize = totalIncludeWidth + totalExcludeWidth + totalDiscountWidth;
            float totalIncludeRelWidth = (totalIncludeWidth / totalSize) * 100;
            float totalIncludeAllocatedWidth = (float)System.Math.Floor(totalIncludeAvailableWidth / 100 * totalIncludeRelWidth);

            float totalIncludelayoutSize = totalIncludeMaxSize;
            // Keeps measuring whichever of amount or label was wider at the starting size. That
            // choice stays fixed while shrinking.
            float totalIncludeWidthToCalculate = calculateTextWidth(isTotalIncludeLongest ? getTotalVatIncludedTextView() : getVatIncludedTextView(),
                                                                     isTotalIncludeLongest ? totalIncludeCurrentSize : labelsCurrentSize);
            
            float heightToCalculate = calculateHeight(getTotalVatIncludedTextView(),
                                                      getVatIncludedTextView(),
                                                      totalIncludeCurrentSize,
                                                      labelsCurrentSize);

            // Shrinks by 5% per pass (72, 68.4, 64.98, and so on) until the width is under its
            // share and the stacked amount-plus-label height is under the parent height.
            while (totalIncludeWidthToCalculate.CompareTo(totalIncludeAllocatedWidth) >= 0
                    || heightToCalculate.CompareTo(totalIncludelayoutSize) >= 0)
            {
                totalIncludeCurrentSize *= 0.95f;
                totalExcludeCurrentSize = totalIncludeCurrentSize * secondaryScale;
                labelsCurrentSize = totalIncludeCurrentSize * labelsScale;

                totalIncludeWidthToCalculate = calculateTextWidth(isTotalIncludeLongest ? getTotalVatIncludedTextView() : getVatIncludedTextView(),
                                                                  isTotalIncludeLongest ? totalIncludeCurrentSize : labelsCurrentSize);
                heightToCalculate = calculateHeight(getTotalVatIncludedTextView(),
                                                    getVatIncludedTextView(),
                                                    totalIncludeCurrentSize,
                                                    labelsCurrentSize);
            }

            // Flooring gives, for example, 64.98 → 64, 51.98 → 51 and 48.74 → 48.
            totalIncludeCurrentSize = (float)System.Math.Floor(totalIncludeCurrentSize);
            totalExcludeCurrentSize = (float)System.Math.Floor(totalExcludeCurrentSize);
            labelsCurrentSize = (float)System.Math.Floor(labelsCurrentSize);

            getTotalVatIncludedTextView().SetTextSize(ComplexUnitType.Px, totalIncludeCurrentSize);
            getTotalVatExcludedTextView().SetTextSize(ComplexUnitType.Px, totalExcludeCurrentSize);
            // The discount amount is sized like the VAT-excluded amount even while its row is
            // hidden.
            getTotalDiscountTextView().SetTextSize(ComplexUnitType.Px, totalExcludeCurrentSize);

            getVatIncludedTextView().SetTextSize(ComplexUnitType.Px, labelsCurrentSize);
            getVatExcludedTextView().SetTextSize(ComplexUnitType.Px, labelsCurrentSize);
            getDiscountTextView().SetTextSize(ComplexUnitType.Px, labelsCurrentSize);
        }

        /**
         * Calculate text width in pixel.
         */
        private float calculateTextWidth(TextView tv, float textSize)
        {
            // Measures the text at the trial size. Currency views are then corrected for their
            // scaled decimal and symbol glyphs.
            float currencyWith = SmartTextUtils.CalculateTextViewWidth(tv.Text, textSize, tv.Paint);
            if (tv is SmartCurrencyTextView)
            {
                currencyWith = getSmartCurrencyScaledWidth(tv as SmartCurrencyTextView, currencyWith);
            }

            return currencyWith;
        }

        /**
         * Calculate text height in pixel.
         */
        private float calculateHeight(SmartCurrencyTextView currencyTv, TextView labelTv, float currencyTextSize,
                                             float labelTextSize)
        {
            // The height of the amount stacked above its label, each measured at its own trial
            // size.
            float currencyHeight = calculateTextHeight(currencyTv, currencyTextSize);
            float labelHeight = calculateTextHeight(labelTv, labelTextSize);

            return currencyHeight + labelHeight;
        }

        /**
         * Calculate scaled currency text width in pixel.
         */
        private float getSmartCurrencyScaledWidth(SmartCurrencyTextView tv, float width)
        {
            int charactersCount = tv.Currency.Length;
            
#pragma warning disable CS0618 // Type or member is obsolete
            SmartCurrencyString smartCurrency = tv.getSmartCurrencyString(tv.Currency);
            int decimalCount = smartCurrency.GetDecimalRange().length;
            int specialSymbolCount = smartCurrency.GetSymbolRange().length;
            // Splits the width evenly per character, then scales the decimal and symbol
            // characters. For example, width 100, "12.50", 2 decimals, 0 symbols and decimalScale
            // 0.5 give 20×3 + 20×2×0.5 = 80.
            return width / charactersCount * 
                    (charactersCount - decimalCount - specialSymbolCount) + 
                    width / charactersCount * decimalCount * tv.decimalScale + 
                    width / charactersCount * specialSymbolCount * tv.symbolScale;
        }

        /**
         * Calculate text height in pixel.
         */
        private float calculateTextHeight(TextView tv, float textSize)
        {
            TextPaint paint = tv.Paint;
            float oldSize = paint.TextSize;
            // The paint size is changed only to read metrics and is restored afterwards, so the
            // view still draws at its real size.
            paint.TextSize = textSize;

            var fontMetrics = paint.GetFontMetrics();
            // Ascent is negative, so Descent − Ascent is the full line height.
            float height = fontMetrics.Descent - fontMetrics.Ascent;
            paint.TextSize = oldSize;
            return height;
        }
        #endregion Totals Calculation Logic

        public void OnGlobalLayout()
        {
            // Unregistering first makes this run once. Later resizes come only from the amount
            // setters.
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            refreshTotalsLayout();
        }
    }
}
