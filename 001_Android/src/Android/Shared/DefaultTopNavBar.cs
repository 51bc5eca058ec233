/*
 * Minimal top navigation bar that wires up only one total-price view. InitilizeViews must run
 * first to look that view up; after that, setting TotalVatIncludedPrice stores the value and
 * pushes it to the view. Every other view getter returns null and both separator states are Gone;
 * subclasses can override these to expose more. Dispose drops the view reference.
 */
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class DefaultTopNavBar : ITopNavBarView, System.IDisposable
    {
        private SmartCurrencyTextView totalTextView;

        protected double _totalVatIncludedPrice;
        public virtual double TotalVatIncludedPrice
        {
            get => _totalVatIncludedPrice;
            set
            {
                _totalVatIncludedPrice = value;
                // Throws NullReferenceException if set before InitilizeViews or after Dispose,
                // because totalTextView is null then.
                totalTextView.Money = value;
            }
        }
        /// <summary>
        /// The VAT-excluded total and the discount are only stored; no view here displays them.
        /// </summary>
        public virtual double TotalVatExcludedPrice { get; set; }
        public virtual double TotalDiscount { get; set; }

        public virtual void InitilizeViews(View root)
        {
            totalTextView = root.FindViewById<SmartCurrencyTextView>(Resource.Id.totalVatIncludedTextView);
        }

        public virtual void removeTotals()
        {
            // Goes through the virtual getter, so an override that supplies another view hides
            // that view instead. Invisible keeps the view's layout space.
            if (getTotalVatIncludedTextView() != null)
            {
                getTotalVatIncludedTextView().Visibility = ViewStates.Invisible;
            }
        }

        public virtual TextView getUpdatingTotalsTextView()
        {
            return null;
        }

        public virtual SmartCurrencyTextView getTotalVatIncludedTextView()
        {
            return totalTextView;
        }

        public virtual TextView getVatIncludedTextView()
        {
            return null;
        }

        public virtual SmartCurrencyTextView getTotalVatExcludedTextView()
        {
            return null;
        }

        public virtual TextView getVatExcludedTextView()
        {
            return null;
        }

        public virtual ViewGroup getDiscountLayout()
        {
            return null;
        }

        public virtual SmartCurrencyTextView getTotalDiscountTextView()
        {
            return null;
        }

        public virtual TextView getDiscountTextView()
        {
            return null;
        }

        public virtual ViewStates GetBackSeparatorViewStates()
        {
            return ViewStates.Gone;
        }

        public virtual ViewStates GetMenuSeparatorViewStates()
        {
            return ViewStates.Gone;
        }

        public virtual void Dispose()
        {
            totalTextView = null;
        }
    }
}
