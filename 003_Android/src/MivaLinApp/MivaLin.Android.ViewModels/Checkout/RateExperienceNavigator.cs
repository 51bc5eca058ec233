/*
 * Shows the invoice screen; virtual, so subclasses can change the target.
 */
namespace Shared
{
    public class RateExperienceNavigator : IRateExperienceNavigator
    {
        public virtual void showInvoice()
        {
            SmartNavigator.Instance.Navigate<InvoiceViewModel>();
        }
    }
}
