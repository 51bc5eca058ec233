/*
 * Reports whether pull-to-refresh is turned on for the payment view.
 */
namespace Shared.MivaLin.Views
{
    public interface IPaymentViewPullToRefresh
    {
        bool isEnabled();
    }
}
