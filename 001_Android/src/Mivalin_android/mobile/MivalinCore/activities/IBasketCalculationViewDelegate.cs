/*
 * Basket-calculation delegate that is also given a totals view and its hosting Activity through
 * Initialize.
 */
using Android.App;
using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public interface IBasketCalculationViewDelegate : IBasketCalculationDelegate
    {
        void Initialize(IBasketCalculationTotalsView totalsView, Activity activity);
    }
}
