/*
 * Moves forward from the main view. An admin leaves edit-order mode. A non-admin with items
 * cancels basket calculation and goes to cart verification if a wave barcode was scanned, or else
 * to checkout. An empty order shows an alert and resumes the scanner.
 */
namespace Shared
{
    public class MainViewNavigator : IMainViewNavigator
    {
        public virtual void NavigateForward()
        {
            if(SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin())
            {
                SmartResolver.GetInstance<IAdminNavigatior>().ExitEditOrderMode();
            }
            else if(orderHasItems())
            {
                SmartResolver.GetInstance<IBasketCalculation>()?.Cancel();

                bool shouldVerify = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetScannedWaveBarcode() != null;
                if(shouldVerify)
                {
                    SmartNavigator.Instance.Navigate<VerifyCartViewModel>();
                }
                else
                {
                    SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
                }
            }
            else
            {
                SmartPopup.Instance.Alert(new NoItemsInOrderSmartException());

                SmartResolver.GetInstance<IScannerManager>().Resume();
            }
        }

        /// <summary>
        /// All three must be positive. Items with a total price of 0 still count as empty.
        /// </summary>
        private bool orderHasItems()
        {
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();

            return order.items.Count > 0 && order.totalItems > 0 && order.totalPrice > 0;
        }
    }
}
