/*
 * Disposable top navigation bar that holds VAT-included, VAT-excluded and discount totals.
 * InitilizeViews takes a root view. Getters expose the text view for each total, its label, the
 * updating-totals view and the discount layout, along with the visibility states of the back and
 * menu separators, and removeTotals takes the totals away.
 */
using System;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core.sdk
{
	public interface ITopNavBarView : IDisposable
	{
		double TotalVatIncludedPrice { get; set; }
		double TotalVatExcludedPrice { get; set; }
		double TotalDiscount { get; set; }

		void InitilizeViews(View root);

		void removeTotals();
		TextView getUpdatingTotalsTextView();
		SmartCurrencyTextView getTotalVatIncludedTextView();
		TextView getVatIncludedTextView();
		SmartCurrencyTextView getTotalVatExcludedTextView();
		TextView getVatExcludedTextView();
		ViewGroup getDiscountLayout();
		SmartCurrencyTextView getTotalDiscountTextView();
		TextView getDiscountTextView();
		ViewStates GetBackSeparatorViewStates();
		ViewStates GetMenuSeparatorViewStates();
	}
}
