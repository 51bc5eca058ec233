using System.Collections.Generic;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
    public interface IBasketCalculationTotalsView : Shared.IHeaderView
    {
        /// <summary>
        /// Retrieve the totals layouts list
        /// </summary>
        /// <returns></returns>
        List<View> getTotalsLayouts();
        /// <summary>
        /// Retrieve the text widget that should be used to indicate the service totals information
        /// </summary>
        /// <returns></returns>
        SmartTextView getUpdatingTotalsTextView();
        /// <summary>
        /// Retrieve the text widget that should be used to indicate the total with vat included text information
        /// </summary>
        /// <returns></returns>
        SmartCurrencyTextView getTotalVatIncludedTextView();
        /// <summary>
        /// Retrieve the text widget that should be used to indicate the total with vat excluded text information
        /// </summary>
        /// <returns></returns>
        SmartCurrencyTextView getTotalVatExcludedTextView();
        /// <summary>
        /// Retrieve the text widget that should be used to indicate the total discount text information
        /// </summary>
        /// <returns></returns>
        SmartCurrencyTextView getTotalDiscountTextView();

        public ProgressBar? getProgressBar()
        {
            return null;
        }
        public bool shouldAnimateUpdatingText()
        {
            return true;
        }
    }
}
