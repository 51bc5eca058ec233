/*
 * Shows the current order's totals together with the items and categories that the last validation
 * marks as possibly missing, and lets the user add or remove a suggested item. updateView copies
 * order values from GetSmartOrder into backing fields and raises every property at once. After an
 * add or delete, updateView(int) redraws either one row through ReloadIndex or the whole list.
 * Setting autoRevalidate to true starts a repeating wait-and-validate loop that runs until it is
 * set to false, which goCheckout, Retry and GoBack do before they navigate. lastBarcode links a
 * chosen suggestion to the add and delete handlers, and it is saved and restored through the view
 * model attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Shared.MivaLin.Model;

namespace Shared {
    
    public class EwpsAndGuessViewModel : BaseCheckoutViewModel {
        /// <summary>
        /// Key under which lastBarcode's data is written and read back by the attribute mediator
        /// methods.
        /// </summary>
        static readonly string LAST_BARCODE_DATA_ATTR = "lastBarcodeData";
        /// <summary>
        /// Pause before each automatic revalidation; the next pause starts only after the previous
        /// validation has completed.
        /// </summary>
        private int timeBetweenAutoRevalidateInSec = 2;

        private List<GuessedItem> _guessedItems = new List<GuessedItem>();
        private List<GuessedCategory> _guessedCategories = new List<GuessedCategory>();
        /// <summary>
        /// -1 means no single row is targeted; a non-negative value asks the view to reload that
        /// row of GuessedItems.
        /// </summary>
        private int _reloadIndex = -1;
        private bool _autoRevalidate;

        #region autorevalidate
        /// <summary>
        /// Replaced each time autoRevalidate becomes true; autoRefresh reads the field at each
        /// scheduling, so cancelling it stops the next wait.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        #endregion

        #region lastbarcode

        /// <summary>
        /// Set by HandleItem to the chosen suggestion's barcode; AddItem sends it to the add
        /// handler and both add and delete callbacks use it to find the matching row.
        /// </summary>
        private SmartBarcode lastBarcode;
        #endregion
        
        public bool autoRevalidate {
            get {
                return _autoRevalidate;
            }
            // True creates a fresh token source and schedules the first wait; false cancels the
            // current source, so a pending delay ends as canceled and revalidate is skipped.
            set {
                _autoRevalidate = value;
                if (value) {
                    cancellationTokenSource = new CancellationTokenSource();
                    autoRefresh();
                } else {
                    cancellationTokenSource?.Cancel();
                }
            }
        }

        #region view lifecycle

        public override void OnViewStart () {
            base.OnViewStart ();
            updateView ();
        }

        public override void WriteViewModelAttributes (IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);
            viewModelAttributesMediator.PutString(LAST_BARCODE_DATA_ATTR, lastBarcode?.Data);
        }
        
        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);
            // Rebuilds the barcode as Code128 from the stored data string; the default passed is
            // null when nothing was stored.
            this.lastBarcode = new SmartBarcode(viewModelAttributesMediator.GetString(LAST_BARCODE_DATA_ATTR, null), BarcodeType.Code128);
        }

        private void updateView () {
            // Skips all updating when the user check fails.
            if (!CheckAppUserIsActive ("EwpsAndGuessViewModel"))
                return;

            // Writes the backing fields directly rather than through the setters, so that one
            // RaiseAllPropertiesChanged is raised instead of one event per field; running on the
            // main thread matters because revalidate calls this from a task continuation.
            InvokeOnMainThread (() => {
                SmartOrder order = GetSmartOrder ();
                _price = order.totalPrice;
                _totalGrossPrice = order.totalGrossPrice;
                _totalReductionPrice = order.totalDiscount;
                _orderId = order.id.ToString ();
                _count = order.totalItems;
                // The suggestion lists are replaced only when the validation supplies them; a null
                // keeps the list already shown.
                if (order.validation.lastValidation.possibleMissingItems != null) {
                    _guessedItems = new List<GuessedItem> (order.validation.lastValidation.possibleMissingItems);
                }
                if (order.validation.lastValidation.possibleMissingCategories != null) {
                    _guessedCategories = new List<GuessedCategory> (order.validation.lastValidation.possibleMissingCategories);
                }
                _totalItems = "Items: " + order.totalItems;
                RaiseAllPropertiesChanged ();
            }
            );
        }

        #endregion
        
        #region presented properties

        public List<GuessedItem> GuessedItems {
            get {
                return _guessedItems;
            }
            set {
                _guessedItems = value;
                RaisePropertyChanged (() => GuessedItems);
            }
        }
        
        public List<GuessedCategory> GuessedCategories {
            get {
                return _guessedCategories;
            }
            set {
                _guessedCategories = value;
                RaisePropertyChanged (() => GuessedCategories);
            }
        }
        
        public int ReloadIndex {
            get {
                return _reloadIndex;
            }
            set {
                _reloadIndex = value;
                RaisePropertyChanged (() => ReloadIndex);
            }
        }

        private double _price;
        protected double _totalGrossPrice;
        protected double _totalReductionPrice;
        public string Price {
            get {
                // Rounds to two places before formatting with the current culture, e.g. 3.14159
                // becomes "3.14"; the setter parses a string in the same culture and throws on
                // text that is not a number.
                return Math.Round (_price, 2).ToString () ?? "";

            }
            set {
                _price = double.Parse(value);
                RaisePropertyChanged (() => Price);
            }
        }

        public string TotalGrossPrice {
            get {
                return Math.Round (_totalGrossPrice, 2).ToString () ?? "";

            }
            set {
                _totalGrossPrice = double.Parse (value);
                RaisePropertyChanged (() => TotalGrossPrice);
            }
        }
        
        public double TotalReductionPrice {
            get {
                return _totalReductionPrice;
            }
            set {
                _totalReductionPrice = value;
                RaisePropertyChanged (() => TotalReductionPrice);
            }
        }
        
        #endregion
        
        #region Command
        
        public IMvxCommand GoCheckout {
            get {
                return new MvxCommand (() => goCheckout());
            }
        }
        
        private void goCheckout () {
            // With zero items an alert is shown and the view stays put.
            if (_count == 0) {
                SmartPopup.Instance.Alert(new NoItemsInOrderSmartException());
                return;
            }
            // Revalidation is stopped before leaving so the timer loop does not keep validating in
            // the background.
            autoRevalidate = false;
            SmartResolver.GetInstance<IBaseCheckoutNavigator> ().NavigateBack ();
        }
        
        #endregion

        #region interaction

        public void HandleItem(GuessedItem guessedItem) {
            // Stored before dispatching so that AddItem and the delete callback work on this
            // suggestion's barcode; actions other than Add and Remove do nothing after this.
            lastBarcode = guessedItem.scannedBarcode;
            SmartResolver.GetInstance<ITransactionLifecycleManager> ().ClearLastScannedBarcode ();
            switch (guessedItem.action) {
                case GuessedItemAction.Add:
                    AddItem();
                    break;
                case GuessedItemAction.Remove:
                    DeleteItem(guessedItem);
                    break;
            }
        }

        private void AddItem() {
            IAddScannedItemActionHandler addScannedItemActionHandler = SmartResolver.GetInstance<IAddScannedItemActionHandler>();
            // Quantity 1 is added and the entry is tagged as a recommendation the user selected.
            BarcodeEntryMethod barcodeEntryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.RECOMMENDATION);
            long? lastItemId = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetLastScannedItemId();
            addScannedItemActionHandler.Initialize(GetSmartOrder().id, this.lastBarcode, barcodeEntryMethod, 1, null, null, lastItemId, null);
            
            // On any outcome other than failure, a matching suggestion gets its existingQuantity
            // raised by one and only its row is reloaded, e.g. a suggestion at position 2 going
            // from 0 to 1 sets ReloadIndex to 2; with no match, index stays -1 and the whole list
            // is refreshed.
            ExecuteActionHandlerAsync(addScannedItemActionHandler, true, outcome => {
                if (outcome == ActionHandlerOutcome.FAILURE) return;
                int index = -1;
                GuessedItem existingItemInList = searchForItemInGuessedItems(this.lastBarcode);
                if (existingItemInList != null) { 
                    existingItemInList.existingQuantity++;
                    index = this._guessedItems.IndexOf(existingItemInList);
                }
                updateView(index);
            });
        }

        private void DeleteItem(GuessedItem guessedItem) {
            IDeleteScannedItem deleteScannedItem = SmartResolver.GetInstance<IDeleteScannedItem>();
            BarcodeEntryMethod barcodeEntryMethod = new BarcodeEntryMethod(BarcodeEntryAction.SELECTED, BarcodeEntryReason.RECOMMENDATION);
            long.TryParse(guessedItem.itemId, out var itemId);
            BarcodeParameters barcodeParameters = new BarcodeParameters(guessedItem.scannedBarcode, barcodeEntryMethod, 1, null);
            // ExecuteActionHandlerAsync is passed in as the executor. In the callback, the row is
            // found through lastBarcode, which HandleItem set to this suggestion's barcode.
            deleteScannedItem.Initialize(GetSmartOrder().id, null, barcodeParameters, false, true, outcome => {
                if (outcome == ActionHandlerOutcome.FAILURE) return;
                GuessedItem existingItemInList = searchForItemInGuessedItems(this.lastBarcode);
                int index = -1;
                if (existingItemInList != null) { 
                    existingItemInList.existingQuantity--;
                    // A quantity falling from 1 to 0 removes the row and keeps index at -1, so the
                    // whole list redraws; from 3 to 2 only that row is reloaded.
                    if (existingItemInList.existingQuantity <= 0) {
                        this._guessedItems.Remove(existingItemInList);
                    } else {
                        index = this._guessedItems.IndexOf(existingItemInList);
                    }
                }
                updateView(index);
            }, ExecuteActionHandlerAsync);
        }

        private GuessedItem searchForItemInGuessedItems(SmartBarcode barcode) {
            // Returns the first suggestion whose scanned barcode equals the given one, or null
            // when none does.
            return _guessedItems.Where((gi => gi.scannedBarcode.Equals(barcode))).FirstOrDefault();
        }

        private void updateView(int index) {
            SmartOrder order = GetSmartOrder();
            // Goes through the setters, so each property raises its own change event; the totals
            // are turned into strings here and parsed back by the setters.
            Price = order.totalPrice.ToString();
            TotalGrossPrice = order.totalGrossPrice.ToString();
            ItemsCount = order.totalItems;
            // -1 means the list changed shape or no row was found, so the whole list is re-raised;
            // otherwise only ReloadIndex changes.
            if (index == -1) {
                RaisePropertyChanged(() => GuessedItems );
            } else {
                this.ReloadIndex = index;
            }
        }
        #endregion

        #region Shared Logic

        public override List<MenuComponent> getMenuComponents ()
        {
            return checkoutFailedComponnets;
        }
        
        #region tablesmart
        
        public void Retry() {
            // Once the order-pushed check calls back, the wave barcode is cleared, revalidation
            // stops and the view goes back to checkout.
            new OrderRefresh().CheckOrderPushed(ExecuteOrderlookupForOrderRefresh, () => {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                autoRevalidate = false;
                SmartResolver.GetInstance<IBaseCheckoutNavigator>().NavigateBack ();
            }, true);
        }
        
        public void GoBack() {
            SmartResolver.GetInstance<ITransactionLifecycleManager> ().SetScannedWaveBarcode (null);
            autoRevalidate = false;
            // Stops revalidation before leaving for the main screen, for the same reason as
            // goCheckout.
            SmartNavigator.Instance.Navigate<MainViewModel> ();
        }
        
        private void autoRefresh() {
            // The continuation runs even when the delay is canceled, so it checks IsCanceled
            // before starting a validation.
            Task.Delay(TimeSpan.FromSeconds(this.timeBetweenAutoRevalidateInSec), cancellationTokenSource.Token).ContinueWith(t => {
                if (t.IsCanceled) return;
                revalidate();
            });
        }

        private void revalidate() {
            ISdkOrderValidateActionHandler sdkOrderValidateActionHandler = SmartResolver.GetInstance<ISdkOrderValidateActionHandler>();
            sdkOrderValidateActionHandler.Initialize(DeviceUtils.getId().Value.ToString(), "2110000420000211", "4", "7430000400001743");
            // The outcome is ignored: success or failure both refresh the view and schedule the
            // next wait, so the loop continues until the token is canceled.
            ExecuteActionHandlerAsync(sdkOrderValidateActionHandler, false, outcome => {
                updateView();
                    autoRefresh();
            });

        }
        
        /// <summary>
        /// The callback is optional and runs after the view has been refreshed.
        /// </summary>
        public void RefreshOrder(Action callback = null) {
            new OrderRefresh().CheckOrderPushed(ExecuteOrderlookupForOrderRefresh, () => {
                updateView();
                callback?.Invoke();
            }, false);
        }
        #endregion
        #endregion
        
    }
    
    /// <summary>
    /// Adds nothing to its base class and behaves the same.
    /// </summary>
    public class TableSmartEwpsAndGuessViewModel: EwpsAndGuessViewModel {
        
    }
}
