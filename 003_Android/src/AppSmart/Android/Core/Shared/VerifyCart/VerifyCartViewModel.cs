/*
 * Entry screen for cart verification. On start it runs GoVerifyCart, and when the order is not yet
 * validated it navigates to the multiple-carts screen. On error it shows an alert whose callback
 * clears the scanned wave barcode and navigates back.
 */
namespace Shared
{
    public class VerifyCartViewModel : BaseVerifyCartViewModel
    {
        public override void OnViewCreate()
        {
            base.OnViewCreate();
            CheckAppUserIsActive(nameof(VerifyCartViewModel));
        }

        public override void OnViewStart()
        {
            GoVerifyCart(true);
        }

        public override void orderNotYetValidated(int cartNumber)
        {
            SmartNavigator.Instance.Navigate<VerifyMultipleCartsViewModel>(null);
        }

        protected override void ShowErrorWithMessage(SmartException exception)
        {
            SmartPopup.Instance.Alert(exception, null,
                () =>
                {
                    SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                    SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
                }
            );
        }

        public string[] getCartTypeKey()
        {
            // With CartTypesConfiguration as the implementation, this gives [cart] or [basket] for
            // an order with carts. It can give both keys when the order has none and several types
            // are configured.
            return SmartResolver.GetInstance<ICartTypesConfiguration>().getScanInstructionResourceCartType(GetSmartOrder());
        }
    }
}
