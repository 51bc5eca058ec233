/*
 * A navigator contract with a single call to show the invoice.
 */
namespace Shared
{
    public interface IRateExperienceNavigator
    {
        void showInvoice();
    }
}
