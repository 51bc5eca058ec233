/*
 * Runs the bag-selection step of an order. It decides from the order status whether bags are
 * skipped, fetched from the engine or shown. Adding and removing bags goes through action handlers
 * run by the injected executeActionHandlerAsync. When an outcome comes back Offline,
 * lastOperationOffline is set, and later changes are applied locally and then synced. Every change
 * ends in updateOrder, which pushes the new total and refreshes the row for
 * currentScannedItemChange. Both delegates must be set before init, because GetBagsModels and its
 * callbacks call them.
 */
using System;
using System.Timers;
using Android.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Interfaces;
using Shared.MivaLin.Model;
using static Android.Views.View;

namespace Shared.MivaLin.Views
{
    public class BagsManager : BaseViewModel
	{
        /// <summary>
        /// The caller must assign this. It receives navigateBack, doneButtonPressed and updatePrice
        /// calls.
        /// </summary>
        public IBagsManagerDelegate bagsViewModelDelegate;
        public IBagsViewDelegate bagsViewDelegate;
        /// <summary>
        /// This is the bag most recently added or removed. updateOrder uses it to find the row to
        /// refresh, and the offline path applies the quantity change to it.
        /// </summary>
        public ScannedItem currentScannedItemChange;
        public IBagsModelInspector bagsModelInspector { get; set; }

        /// <summary>
        /// Called instead of doneWithBags when the order status means the bag step is skipped
        /// entirely.
        /// </summary>
        private Action setFinishedWithBags;
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        private Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync;
        /// <summary>
        /// The bag's price captured just before a quantity change. After the change, the row's new
        /// price minus this value gives the animated difference.
        /// </summary>
        private double lastQuantityPrice;

        /// <summary>
        /// The inspector is resolved and initialized once here, while init only clears it for each
        /// run of the step.
        /// </summary>
        public BagsManager(Action setFinishedWithBags, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> ExecuteActionHandlerAsync)
        {
            this.setFinishedWithBags = setFinishedWithBags;
            this.executeActionHandlerAsync = ExecuteActionHandlerAsync;
            bagsModelInspector = SmartResolver.GetInstance<IBagsModelInspector>();
            bagsModelInspector.Initialize();
        }

        public void init()
        {
            bagsModelInspector.Clear();
            GetBagsModels();
        }

        private void GetBagsModels()
        {
            SmartOrder order = transactionLifecycleManager.GetSmartOrder();
            // Pending, Paid and Locked orders skip bags through setFinishedWithBags.
            switch (order.status)
            {
                case OrderStatus.Pending:
                case OrderStatus.Paid:
                case OrderStatus.Locked:
                    setFinishedWithBags();
                    break;
                default:
                    // Bag models that are already loaded are synced with the order and shown. If
                    // bags were already chosen for this order, the step finishes immediately.
                    if (bagsModelInspector.Bags != null)
                    {
                        bagsModelInspector.syncOrderWithBags();
                        bagsViewDelegate.refreshTable();
                        if (DidChooseBags())
                        {
                            // If we have bags models and the user chose bags, don't show bags and finish
                            doneWithBags();
                        }
                    }
                    else
                    {
                        // Only a Validated order fetches bags from the engine. Any other status
                        // with no models finishes the step.
                        if (order.status == OrderStatus.Validated)
                        {
                            // If we don't have bag models, make a get_all_bag request to the engine
                            ExecuteGetBagsActionHandler(order.store.id);
                        }
                        else
                        {
                            doneWithBags();
                        }
                    }
                    break;
            }
        }

        private void ExecuteGetBagsActionHandler(long storeId)
        {
            IGetBagsActionHandler getBagActionHandler = SmartResolver.GetInstance<IGetBagsActionHandler>();
            getBagActionHandler.Initialize(storeId);

            executeActionHandlerAsync(
                getBagActionHandler,
                true,
                outcome =>
                {
                    // Offline navigates back with a network retry warning and sets the flag, so
                    // later add or delete calls take the local offline path. Any outcome other
                    // than Offline reaches GetAllBagsResponse, which finishes the step when no
                    // models arrived.
                    if (outcome == ActionHandlerOutcome.Offline)
                    {
                        lastOperationOffline = true;
                        bagsViewModelDelegate.navigateBack(new SmartException((int)Codes.NETWORK_TRY_AGAIN, ExceptionLevel.Warning, null, null));
                    }
                    else
                    {
                        lastOperationOffline = false;
                        if (outcome == ActionHandlerOutcome.Success)
                        {
                            bagsViewDelegate.refreshTable();
                        }
                        GetAllBagsResponse();
                    }
                });
        }

        protected void GetAllBagsResponse()
        {
            // Locks on this instance so that concurrent calls on the same instance run one at a
            // time.
            lock (this)
            {
                if (hasBagModels())
                {
                    bagsModelInspector.syncOrderWithBags();
                    bagsViewDelegate?.refreshTable();
                }
                else
                {
                    // Getting no data by default is okay
                    doneWithBags();
                }
            }
        }

        /// <summary>
        /// True only when there are bag models and none were chosen yet for this order.
        /// </summary>
        public bool shouldShowBagsView()
        {
            return hasBagModels() && !DidChooseBags();
        }

        public bool hasBagModels()
        {
            // A null Bags list and an empty one both count as having no models.
            return bagsModelInspector.Bags != null && bagsModelInspector.Bags.Count > 0;
        }

        public bool DidChooseBags()
        {
            return transactionLifecycleManager.DidChooseBagsInCurrentOrder;
        }

        public void SetDidChooseBags(Boolean didChooseBags)
        {
            transactionLifecycleManager.DidChooseBagsInCurrentOrder = didChooseBags;
        }

        /// <summary>
        /// The barcode and id are recorded in the lifecycle manager and the bag's current price is
        /// snapshotted. Then the order is either updated locally when the last operation was
        /// offline, or an add-known-item request is sent for the given quantity.
        /// </summary>
        public void AddItem(ScannedItem scannedItem, int quantity = 1)
        {
            transactionLifecycleManager.SetLastScannedBarcode(scannedItem.scannedBarcode);
            transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);

            currentScannedItemChange = scannedItem;
            setLastQuantityPrice(scannedItem);

            if (lastOperationOffline)
            {
                SyncOrderAfterOfflineDetected(quantity);
                return;
            }

            IAddKnownItemActionHandler addBagActionHandler = SmartResolver.GetInstance<IAddKnownItemActionHandler>();

            BarcodeEntryMethod barcodeEntryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);
            addBagActionHandler.Initialize(
                transactionLifecycleManager.GetSmartOrder().id,
                scannedItem,
                barcodeEntryMethod,
                quantity,
                outcome => addBagCallback(outcome, scannedItem, quantity),
                scannedItem.id);

            executeActionHandlerAsync(addBagActionHandler, true, outcome => addBagCallback(outcome, scannedItem, quantity));
        }

        /// <summary>
        /// Offline shows an alert and sets the flag. ScanError releases the order. Every outcome
        /// ends in updateOrder, so the total and the row always refresh.
        /// </summary>
        private void addBagCallback(ActionHandlerOutcome outcome, ScannedItem scannedItem, int quantity)
        {
            if (outcome == ActionHandlerOutcome.Offline)
            {
                lastOperationOffline = true;
                SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException(), null, null, null);
                updateOrder();
            }
            else if (outcome == ActionHandlerOutcome.ScanError)
            {
                lastOperationOffline = false;
                executeReleaseOrderActionHandler();
            }
            else
            {
                lastOperationOffline = false;
            }
            updateOrder();
        }

        /// <summary>
        /// A spinner delta of zero does nothing. A positive delta adds that many bags, and a
        /// negative delta deletes its absolute value, so -2 calls DeleteItem(bag, 2).
        /// </summary>
        public void addQuantityFromSpinner(ScannedItem bag, int quantity)
        {
            if (quantity == 0)
            {
                return;
            }
            currentScannedItemChange = bag;
            if (quantity > 0)
            {
                AddItem(bag, quantity);
                return;
            }
            DeleteItem(bag, -quantity);
        }

        public void DeleteItem(ScannedItem scannedItem, int quantity = 1)
        {
            // A bag with zero quantity has nothing to remove, so the method returns before any
            // state changes.
            if (scannedItem.quantity == 0)
            {
                return;
            }

            transactionLifecycleManager.SetLastScannedBarcode(scannedItem.scannedBarcode);
            transactionLifecycleManager.SetLastScannedItemId(scannedItem.id);

            currentScannedItemChange = scannedItem;
            setLastQuantityPrice(scannedItem);

            if (lastOperationOffline)
            {
                // The negative quantity tells the local offline handler to subtract from the bag's
                // count.
                SyncOrderAfterOfflineDetected(-quantity);
                return;
            }

            IDeleteScannedItem deleteScannedItem = SmartResolver.GetInstance<IDeleteScannedItem>();
            SmartBarcode smartBarcode = scannedItem.scannedBarcode;
            BarcodeEntryMethod barcodeEntryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.ORDER);
            BarcodeParameters smartBarcodeParameters = new BarcodeParameters(smartBarcode, barcodeEntryMethod, quantity, scannedItem.id);
            // Unlike AddItem, the delete handler is given the runner and its own completion
            // callback instead of being executed here.
            deleteScannedItem.Initialize(
                transactionLifecycleManager.GetSmartOrder().id,
                scannedItem,
                smartBarcodeParameters,
                false,
                true,
                outcome =>
                {
                    if (outcome == ActionHandlerOutcome.Offline)
                    {
                        lastOperationOffline = true;
                        SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException(), null, null, null);
                    }
                    else
                    {
                        lastOperationOffline = false;
                    }
                    updateOrder();
                },
                executeActionHandlerAsync);
        }

        /// <summary>
        /// The change is applied to the locally held active order and the item is removed if
        /// needed. The order is then synced, and updateOrder runs whether or not the sync came back
        /// offline.
        /// </summary>
        private void SyncOrderAfterOfflineDetected(int quantity)
        {
            OfflineItemHandler offlineItemHandler = new OfflineItemHandler();
            offlineItemHandler.addOrUpdateKnownItemInActiveOrder(currentScannedItemChange, quantity);
            offlineItemHandler.removeItemFromActiveOrderListIfNeccessary();
            ExecuteOrderSyncActionHandler(offline => updateOrder());
        }

        /// <summary>
        /// orderSyncCallback is given to the handler and is also called on completion. The caller's
        /// callback receives true only when the outcome was Offline.
        /// </summary>
        public void ExecuteOrderSyncActionHandler(Action<bool> callback)
        {
            var smartOrder = transactionLifecycleManager.GetSmartOrder();
            IOrderSyncActionHandler orderSyncActionHandler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
            orderSyncActionHandler.Initialize(smartOrder, GetShopper(), GetDevice(), orderSyncCallback);

            executeActionHandlerAsync(orderSyncActionHandler, true, outcome =>
            {
                orderSyncCallback(outcome);
                callback(outcome == ActionHandlerOutcome.Offline);
            });
        }

        private void orderSyncCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.ScanError)
            {
                executeReleaseOrderActionHandler();
            }
        }

        public void doneWithBags()
        {
            bagsViewModelDelegate.doneButtonPressed();
        }

        /// <summary>
        /// Returns early when no bag models are loaded, since there is no row to refresh. The total
        /// price is sent as double.ToString() text.
        /// </summary>
        private void updateOrder()
        {
            if (bagsModelInspector.Bags == null)
            {
                return;
            }
            bagsModelInspector.syncOrderWithBags();
            
            var smartOrder = transactionLifecycleManager.GetSmartOrder();
            double totalPrice = smartOrder.totalPrice;
            bagsViewModelDelegate.updatePrice(totalPrice.ToString());
            
            // Finds the row of the bag changed last, so only that row is redrawn.
            int index = bagsModelInspector.getBagIndex(currentScannedItemChange);
            bagsViewDelegate.refreshRow(index);
        }

        /// <summary>
        /// index must be valid for Bags. For example, a bag priced 0.10 before the change and 0.20
        /// after gives 0.10.
        /// </summary>
        public double getPriceDifferenceForQuantityChange(int index)
        {
            return bagsModelInspector.Bags[index].price - this.lastQuantityPrice;
        }

        public bool shouldAnimateBagsPrice(int index)
        {
            // Any nonzero difference, positive or negative, triggers the animation.
            return getPriceDifferenceForQuantityChange(index).CompareTo(0) != 0;
        }

        private void setLastQuantityPrice(ScannedItem scannedItem)
        {
            lastQuantityPrice = scannedItem.price;
        }

        public void executeReleaseOrderActionHandler()
        {
            IReleaseOrderActionHandler releaseOrderActionHandler = SmartResolver.GetInstance<IReleaseOrderActionHandler>();
            releaseOrderActionHandler.Initialize(transactionLifecycleManager.GetSmartOrder().id, false);

            // The release outcome is ignored.
            executeActionHandlerAsync(releaseOrderActionHandler, true, outcome => { });
        }
    }
}
