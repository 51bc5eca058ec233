/*
 * Reports pull-to-refresh as off for the payment view, unconditionally.
 */
using Shared.MivaLin.Views.Header;

namespace Shared.MivaLin.Views
{
    public class PaymentViewPullToRefreshDisabled : IPaymentViewPullToRefresh
	{
        public bool isEnabled()
        {
            return false;
        }
    }
}
