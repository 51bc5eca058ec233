/*
 * A navigator contract with a back-navigation call and a settable order-finished flag.
 */
namespace Shared
{
    public interface IInvoiceNavigator
    {
        void navigateBack();

        bool orderFinished { get; set; }
    }
}
