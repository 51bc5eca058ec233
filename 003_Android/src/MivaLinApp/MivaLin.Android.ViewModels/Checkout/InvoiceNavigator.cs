/*
 * Back navigation from the invoice goes to the paid-order flow when the order has just finished,
 * otherwise to historical transactions; the flag is then reset.
 */
namespace Shared
{
    public class InvoiceNavigator : IInvoiceNavigator
    {
        public bool orderFinished { get; set; }

        public void navigateBack()
        {
            if (orderFinished)
            {
                SmartResolver.GetInstance<IPaidOrderNavigator>().navigate();
            }
            else
            {
                SmartNavigator.Instance.Navigate<HistoricalTransactionsViewModel>();
            }
            orderFinished = false;
        }
    }
}
