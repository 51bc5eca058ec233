/*
 * Builds shopping-bag entries for the offline path and merges them into the active order held by
 * the transaction lifecycle manager. generateOfflineShoppingBag creates a bag.
 * addOrUpdateOfflineItemInActiveOrder either appends it or adjusts the quantity of a matching bag.
 * removeItemFromActiveOrderListIfNeccessary drops bags whose quantity is zero or less. Offline
 * bags carry id -1, which is how matching tells them apart.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.ViewModel.ActionHandler.Items
{
    public class OfflineBagHandler
    {
       
        /// <summary>
        /// Resolved once when the handler is constructed and reused by every method.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public ScannedShoppingBag generateOfflineShoppingBag(SmartBarcode barcode, int quantity, BarcodeEntryAction action = BarcodeEntryAction.SCANNED)
        {
            var entryMethod = new BarcodeEntryMethod(action, BarcodeEntryReason.ORDER);

            // Id -1 marks the bag as offline; the barcode data fills both string slots.
            var bag = new ScannedShoppingBag(-1, barcode.Data, null, null, 0, barcode.Data, quantity, entryMethod);
            return bag;
        }

        public void addOrUpdateOfflineItemInActiveOrder(ScannedShoppingBag scannedShoppingBag, int quantity)
        {
            SmartOrder activeOrder = transactionLifecycleManager.GetSmartOrder();
            ScannedShoppingBag existingScannedShoppingBag = findExistingItemsForOfflineItem(activeOrder, scannedShoppingBag);

            if (existingScannedShoppingBag == null)
            {
                activeOrder.scannedShoppingBags.Add(scannedShoppingBag);
            }
            else
            {
                // Adds only the quantity argument, not the new bag's own quantity: an existing
                // count of 1 plus -1 leaves the bag at 0.
                existingScannedShoppingBag.quantity += quantity;
            }
        }

        public void removeItemFromActiveOrderListIfNeccessary()
        {
            // Loops over a copy so bags can be removed from the live list without disturbing the
            // loop.
            List<ScannedShoppingBag> itemListCopy = new List<ScannedShoppingBag>(transactionLifecycleManager.GetSmartOrder().scannedShoppingBags);

            if (itemListCopy == null || itemListCopy.Count == 0)
            {
                return;
            }

            foreach (var scannedItem in itemListCopy)
            {
                // Zero or negative counts are removed, for example a bag left at 0 after a
                // matching -1 adjustment.
                if (scannedItem.quantity <= 0)
                {
                    transactionLifecycleManager.GetSmartOrder().scannedShoppingBags.Remove(scannedItem);
                }
            }
        }

        private ScannedShoppingBag findExistingItemsForOfflineItem(SmartOrder activeOrder, ScannedShoppingBag scannedShoppingBag)
        {
            if (activeOrder == null ||
                activeOrder.scannedShoppingBags == null ||
                activeOrder.scannedShoppingBags.Count == 0
                )
            {
                // With no order or no bags there is no match, so the caller appends the new bag.
                return null;
            }

            foreach (var existingBag in activeOrder.scannedShoppingBags)
            {
                // Offline bags match by barcode only; an offline bag with another barcode is
                // skipped without the general Equals check.
                if (existingBag.id == -1)
                {
                    // offline item
                    if (existingBag.barcode.Equals(scannedShoppingBag.barcode))
                    {
                        return existingBag;
                    }
                    else
                    {
                        continue;
                    }
                }
                // Bags with a server id rely on the bag type's own Equals.
                if (existingBag.Equals(scannedShoppingBag))
                {
                    return existingBag;
                }
            }
            return null;
        }
    }
}
