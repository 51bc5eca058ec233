/*
 * Reports pull-to-refresh as on for the payment view, unconditionally.
 */
using Shared.MivaLin.Views.Header;

namespace Shared.MivaLin.Views
{
    public class PaymentViewPullToRefreshEnabled : IPaymentViewPullToRefresh
    {
        public bool isEnabled()
        {
            return true;
        }
    }
}
