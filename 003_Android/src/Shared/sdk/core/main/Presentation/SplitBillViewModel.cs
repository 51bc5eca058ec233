
/*
 * Screen for splitting order items into a separate bill. On creation it passes the current order
 * through the split-bill inspector's merge and stores the result as the transaction's order. Split
 * moves quantity while keeping 0 <= splittedQuantity <= quantity. Each accepted move is also
 * reported to the inspector as a signed delta keyed by the barcode data. Going back asks for
 * confirmation when any item has a split quantity.
 */
namespace Shared
{
    public class SplitBillViewModel : BaseViewModel
    {
        private ISplitBillModelInspector splitBillModelInspector { get; set; }
        private ITransactionLifecycleManager transactionLifecycleManager;

        /// <summary>
        /// The inspector and the manager must be resolved before mergeOrder runs, because
        /// mergeOrder uses both.
        /// </summary>
        public override void OnViewCreate()
        {
            base.OnViewCreate();
            splitBillModelInspector = SmartResolver.GetInstance<ISplitBillModelInspector>();
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            mergeOrder();
        }

        /// <summary>
        /// With fromMainOrder true, splittedQuantity drops by the given amount and a negative delta
        /// is sent; with false, it rises and a positive delta is sent. A move that would leave the
        /// range is silently ignored. For example, with quantity 3 and split 2, adding 1 gives 3,
        /// and a further add is refused.
        /// </summary>
        public void Split(ScannedItem scannedItem, bool fromMainOrder, int quanity = 1)
        {
            if (fromMainOrder)
            {
                if (0 <= scannedItem.splittedQuantity - quanity)
                {
                    scannedItem.splittedQuantity -= quanity;
                    splitBillModelInspector.updateSplitQty(scannedItem.scannedBarcode.Data, -quanity);
                }
            }
            else if (scannedItem.quantity >= scannedItem.splittedQuantity + quanity)
            {
                scannedItem.splittedQuantity += quanity;
                splitBillModelInspector.updateSplitQty(scannedItem.scannedBarcode.Data, quanity);
            }
        }
        
        public void ExecuteDone()
        {
            SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
        }

        public void ExecuteGoBack()
        {
            if (shouldShowBackConfirmationPopup())
            {
                SmartException confirmationException =
                    new GoBackFromSplittingOrderSmartException();

                LanguageUtils.LocalizedString("continueButton");

                // goBack receives the user's choice from the popup.
                SmartPopup.Instance.Confirm(confirmationException, null, goBack);
            }
            else
            {
                // No item is split, so the screen goes back directly as if confirmed.
                goBack(true);
            }
        }

        private void goBack(bool confirm)
        {
            if (confirm)
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack();
        }

        /// <summary>
        /// Returns true at the first item with a positive split quantity.
        /// </summary>
        private bool shouldShowBackConfirmationPopup()
        {
            foreach (var item in GetSmartOrder().items)
            {
                if (item.splittedQuantity > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The merged order replaces the current order in the lifecycle manager.
        /// </summary>
        private void mergeOrder()
        {
            SmartOrder order = GetSmartOrder();
            order = splitBillModelInspector.mergeOrder(order);
            transactionLifecycleManager.SetSmartOrder(order);
        }
    }
}
