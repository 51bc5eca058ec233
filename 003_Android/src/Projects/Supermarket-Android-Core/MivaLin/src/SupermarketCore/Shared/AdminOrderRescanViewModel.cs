/*
 * Drives an admin's re-verification of a placed order by scanning each item's barcode. Creating
 * the view starts an asynchronous lookup of linked item barcodes, and starting the view builds the
 * displayed item list. Each scan in handleItemScanned resolves the code and matches it to an item
 * still short of its quantity. It raises that item's adminVerificationQuantity, then rebuilds the
 * list and checks completion through updateView. The completion flag is saved and restored through
 * the view model attributes, and the first scan of a session also sends a one-off order rescan
 * request, which is retried on the next scan if it fails.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Shared.MivaLin;
using Shared.MivaLin.Model;
using System.Text.RegularExpressions;

namespace Shared {
    public class AdminOrderRescanViewModel : AdminMenuViewModel {

        /// <summary>
        /// Key under which isRescanCompleted is written and read back; reading defaults to false
        /// when the key is absent.
        /// </summary>
        private static readonly string IS_RESCAN_COMPLETE_ATTR = "rescanComplete";
        private bool isRescanCompleted = false;

        /// <summary>
        /// Holds the pos of the last item a scan verified; handleItemScanned writes the backing
        /// field directly, and it is the RaiseAllPropertiesChanged call in updateView that
        /// announces the change.
        /// </summary>
        public int updatedIndex {
            get => _updateIndex;
            private set {
                _updateIndex = value;
                RaisePropertyChanged(() => updatedIndex);
            }
        }

        public override void OnViewCreate() {
            base.OnViewCreate();
            ExecuteGetLinkedBarcodesActionHandler();
        }

        public override void OnViewStart() {
            base.OnViewStart();
            updateView();
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator) {
            base.WriteViewModelAttributes(viewModelAttributesMediator);

            viewModelAttributesMediator.PutBoolean(IS_RESCAN_COMPLETE_ATTR, isRescanCompleted);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator) {
            base.ReadViewModelAttributes(viewModelAttributesMediator);

            isRescanCompleted = viewModelAttributesMediator.GetBoolean(IS_RESCAN_COMPLETE_ATTR, false);
        }

        public bool IsRescanCompleted() {
            return isRescanCompleted;
        }

        /// <summary>
        /// Does nothing if no handler is registered; otherwise the request runs asynchronously for
        /// the current order id.
        /// </summary>
        private void ExecuteGetLinkedBarcodesActionHandler() {
            var handler = SmartResolver.GetInstance<IGetLinkedItemBarcodesActionHandler>();
            if (handler == null) {
                return;
            }
            
            var orderId = GetSmartOrder().id;
            handler.Initialize(orderId);
            ExecuteActionHandlerAsync(handler);
        }
        
        private void updateView() {
            _orderId = GetSmartOrder().id.ToString();
            _count = GetSmartOrder().totalItems;

            // The list is new but holds the order's own ScannedItem objects. The loop below
            // assigns item.pos through a foreach variable, which the language allows only for
            // reference types, so the positions stick to the order's items.
            var orderCopy = new List<ScannedItem>(GetSmartOrder().items);
            // Sorting by descending price and then reversing gives ascending price order: prices
            // 5, 2, 9 sort to 9, 5, 2, reverse to 2, 5, 9, and then get pos 0, 1, 2.
            orderCopy.Sort((x, y) => y.price.CompareTo(x.price));
            orderCopy.Reverse();

            var counter = 0;
            foreach (var item in orderCopy) {
                item.pos = counter++;
            }

            adminScannedItems = new List<ScannedItem>(orderCopy);
            this.RaiseAllPropertiesChanged();
            
            // Runs after every rebuild, so each scan re-evaluates completion.
            checkScanStatus();
        }

        /// <summary>
        /// An item counts as done when quantity equals adminVerificationQuantity; an order with no
        /// items counts as complete at once.
        /// </summary>
        private void checkScanStatus() {
            var rescanComplete = true;
            var smartOrder = GetSmartOrder();

            foreach (var item in smartOrder.items) {
                if (item.quantity == item.adminVerificationQuantity) continue;
                
                // Any shortfall clears the flag, so the success alert can show again once the
                // order is completed anew.
                rescanComplete = false;
                isRescanCompleted = false;
                break;
            }

            // The alert fires only on the transition into the completed state, not on every
            // refresh. A flag restored as true suppresses it after the view model is recreated.
            if (rescanComplete && !isRescanCompleted) {
                SmartPopup.Instance.Alert(new AllItemsReScannedSuccessSmartException());
                isRescanCompleted = true;
            }
        }

        public List<ScannedItem> ScannedItems {
            get => adminScannedItems;
            set {
                adminScannedItems = value;
                RaisePropertyChanged(() => ScannedItems);
            }
        }

        /// <summary>
        /// isFirstScan is not among the attributes written by WriteViewModelAttributes, so a new
        /// instance treats its next scan as the first again.
        /// </summary>
        private bool isFirstScan = true;
        private List<ScannedItem> adminScannedItems = new List<ScannedItem>();
        private int _updateIndex;

        public void handleItemScanned(com.mivalin.devices.api.SmartBarcode barcode) {
            // Runs before any matching, so the order rescan request goes out on the first scan
            // even when that scan matches nothing.
            executeRescanActionHandlerIfNeeded();

            var data = barcode.Data;
            // When the parser returns a map, its Code value replaces the raw scanned data for all
            // matching below.
            var data2 = SmartResolver.GetInstance<IItemBarcoderUtil>().parseBarcode(data);
            string weightData = null;
            if (data2 != null) {
                weightData = data2.GetValueOrDefault("Weight");
                data = data2.GetValueOrDefault("Code");
            }

            var isFound = false;
            var linkedItemsCounter = 0;
            var orderCopy = GetSmartOrder();

            // Only items still short of their quantity are candidates; ToList takes a snapshot of
            // them before any count changes.
            foreach (var item in orderCopy.items.Where(si => si.adminVerificationQuantity < si.quantity).ToList()) {
                // A matched item of type FIXED_QUANTITY or BUNDLE is verified in full by one scan;
                // any other type gains one per scan, so a quantity of 3 needs three scans.
                if (isScannedItemContainsBarcode(item, data)) {
                    // A parsed weight is divided by 1000 and must equal item.weight exactly, or
                    // the item is skipped: "1250" gives 1.25.
                    if (weightData != null && Double.Parse(weightData) / 1000.0 != item.weight) continue;
                    if (item.quantity == item.adminVerificationQuantity) {
                        if (item.type == ScannedItemType.WEIGHTED) {
                            linkedItemsCounter = 0;
                            foreach (var itemCopy in orderCopy.items) {
                                if (itemCopy.scannedBarcode != null && item.scannedBarcode != null &&
                                    itemCopy.scannedBarcode.Data == item.scannedBarcode.Data) {
                                    linkedItemsCounter++;
                                }
                            }

                            if (linkedItemsCounter > 0) {
                                continue;
                            }
                        } else if (scannedItemIsLinkedItemOf(item, data)) {
                            linkedItemsCounter++;
                            continue;
                        } else {
                            SmartPopup.Instance.Alert(new ItemAlreadyScannedSmartException());
                        }
                    } else if (item.type == ScannedItemType.FIXED_QUANTITY || item.type == ScannedItemType.BUNDLE)
                        item.adminVerificationQuantity = item.quantity;
                    else
                        item.adminVerificationQuantity++;

                    // Records which row changed, using the pos assigned by the last updateView.
                    _updateIndex = item.pos;
                    
                    isFound = true;
                    // Stops at the first match, so one scan never credits two items.
                    break;
                }
            }

            // Nothing short of its quantity matched, so the whole order is searched. A hit there
            // means that item is already fully verified; no hit means the code is not in the
            // order.
            if (!isFound) {
                foreach (var item in orderCopy.items) {
                    if (isScannedItemContainsBarcode(item, data)) {
                        linkedItemsCounter++;
                        break;
                    }
                }

                if (linkedItemsCounter > 0)
                    SmartPopup.Instance.Alert(new ItemAlreadyScannedSmartException());
                else
                    SmartPopup.Instance.Alert(new AdminItemNotFoundSmartException());
            }

            // Rebuilds the list and re-checks completion; once every item is verified the scanner
            // is not resumed.
            updateView();
            if(isRescanCompleted != true)
                SmartResolver.GetInstance<IScannerManager>().Resume();
        }

        /// <summary>
        /// Trims the code first, then tries the item's own codes and finally the linked-barcode
        /// table.
        /// </summary>
        private bool isScannedItemContainsBarcode(ScannedItem scannedItem, string barcodeData) {
            var stripedCode = barcodeData.Trim();
            if (findAllBarcodes(scannedItem, stripedCode)) {
                return true;
            }

            if (scannedItemIsLinkedItemOf(scannedItem, stripedCode)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks in this order: an exact match on the item's scanned barcode, the same check after
        /// stripCode, equality with itemId, the additional identifiers, and finally both sides with
        /// leading zeros removed, so "00123" matches a stored "123". When the item has no scanned
        /// barcode, the first, second and last checks all fail.
        /// </summary>
        private bool findAllBarcodes(ScannedItem scannedItem, string barcodeData) {
            if (scannedItem.scannedBarcode?.Data.Equals(barcodeData) == true) {
                return true;
            }

            if (scannedItem.scannedBarcode?.Data.Equals(stripCode(barcodeData)) == true) {
                return true;
            }

            if (findByItemId(barcodeData, scannedItem.itemId)) {
                return true;
            }

            if (foundInAdditionalBarcodes(barcodeData, scannedItem.identifiers)) {
                return true;
            }

            if (barcodeData.TrimStart('0').Equals(scannedItem.scannedBarcode?.Data.TrimStart('0'))) {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Null or empty lists match nothing, and null entries or null codes are skipped. Each code
        /// is compared both as-is and trimmed.
        /// </summary>
        private bool foundInAdditionalBarcodes(string barcode, List<ItemIdentifier> additionalIdentifiers) {
            if (additionalIdentifiers == null || additionalIdentifiers.Count == 0) {
                return false;
            }

            foreach (var id in additionalIdentifiers) {
                if (id == null || id.code == null) {
                    continue;
                }

                if (id.code.Equals(barcode) || id.code.Trim().Equals(barcode.Trim())) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null itemId never matches.
        /// </summary>
        private bool findByItemId(string barcode, string itemId) {
            return itemId?.Equals(barcode) == true;
        }

        /// <summary>
        /// Only codes starting with "7290" change. Those four characters are removed, then leading
        /// zeros, keeping at least one character, so "7290000456" becomes "456" and "72900" becomes
        /// "0".
        /// </summary>
        private string stripCode(string barcode) {
            if (barcode.StartsWith("7290")) {
                barcode = barcode.Substring(4);
                barcode = Regex.Replace(barcode, "^0+(?!$)", "");
            }

            return barcode;
        }

        /// <summary>
        /// Starts from adminComponents, drops AdminWaves and Sampling (List.Remove ignores either
        /// when absent) and adds ScannerHandsFree.
        /// </summary>
        public override List<MenuComponent> getMenuComponents() {
            var components = adminComponents;
            components.Remove(MenuComponent.AdminWaves);
            components.Remove(MenuComponent.Sampling);
            components.Add(MenuComponent.ScannerHandsFree);
            return components;
        }

        /// <summary>
        /// The flag is cleared before navigating, so this view model no longer reports the rescan
        /// as complete.
        /// </summary>
        public void GoBack() {
            isRescanCompleted = false;
            SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
        }

        /// <summary>
        /// isFirstScan is cleared at once, before the asynchronous request finishes, so scans that
        /// arrive meanwhile do not send the request a second time.
        /// </summary>
        private void executeRescanActionHandlerIfNeeded() {
            if (isFirstScan) {
                executeOrderRescanActionHandler();
            }

            isFirstScan = false;
        }

        private void executeOrderRescanActionHandler() {
            var handler = SmartResolver.GetInstance<IOrderRescanActionHandler>();
            handler.initialize(GetSmartOrder().id);
            // Any outcome other than Success re-arms the request, so the next scan retries it.
            SilentExecuteActionHandlerAsync(handler, (outcome) => {
                                                         if (outcome != ActionHandlerOutcome.Success) {
                                                             isFirstScan = true;
                                                         }
                                                     });
        }

        private bool foundInLinkedItemBarcodes(string barcode) {
            var lookupMap = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>()?.linkedBarcodes;
            if (lookupMap == null || lookupMap.Count == 0) {
                return false;
            }
            return lookupMap.ContainsKey(barcode);
        }
        
        /// <summary>
        /// The linked-barcode map is keyed by the item's own scanned barcode, and the scan matches
        /// when it exactly equals one of that key's linked codes. A missing inspector, a null or
        /// empty map, or an item without a scanned barcode gives false.
        /// </summary>
        private bool scannedItemIsLinkedItemOf(ScannedItem scannedItem, string scannedBarcode) {
            
            var linkedBarcodesModelInspector = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>();
            if (linkedBarcodesModelInspector == null) {
                return false;
            }
            
            var lookUpMap = linkedBarcodesModelInspector.linkedBarcodes;
            if (linkedBarcodesModelInspector.linkedBarcodes == null || linkedBarcodesModelInspector.linkedBarcodes.Count == 0) {
                return false;
            }

            var itemBarcode = scannedItem.scannedBarcode?.Data;
            if (itemBarcode == null) {
                return false;
            }

            if (lookUpMap.ContainsKey(itemBarcode)) {
                foreach (var barcode in lookUpMap[itemBarcode]) {
                    if (scannedBarcode == barcode) {
                        return true;
                    }
                }
            }
            
            return false;
        }
    }
}
