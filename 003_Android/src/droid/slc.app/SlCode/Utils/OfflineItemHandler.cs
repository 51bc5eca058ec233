using System;
using System.Collections.Generic;
using System.Linq;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;
#if __ANDROID__
using Android.Graphics;
using Android.Runtime;
#endif

namespace Shared
{
    public class OfflineItemHandler
    {
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public ScannedItem generateOfflineScannedItem(SmartBarcode barcode, int quantity, BarcodeEntryAction action = BarcodeEntryAction.SCANNED)
        {
            long itemIdentifier;
            long.TryParse(barcode.Data, out itemIdentifier);

            var scannedItem = new ScannedItem
            {
                salePrice = new SalePrice(),
                quantity = quantity,
                scannedBarcode = barcode,
                identifiers = new List<ItemIdentifier> { new ItemIdentifier(itemIdentifier, barcode.Data) },
                type = ScannedItemType.OFFLINE,
                entryMethod = new BarcodeEntryMethod(action, BarcodeEntryReason.ORDER),
                description = new ItemDescription(barcode.Data, barcode.Data)
            };
            return scannedItem;
        }

        public BundledScannedItem generateOfflineBundledScannedItem(SmartBarcode barcode, int quantity, BarcodeEntryAction action = BarcodeEntryAction.SCANNED)
        {
            long itemIdentifier;
            long.TryParse(barcode.Data, out itemIdentifier);
            string itemDescription = LanguageUtils.LocalizedString("bundledItem");

            BundledScannedItem scannedItem = new BundledScannedItem
            {
                salePrice = new SalePrice(),
                quantity = quantity,
                scannedBarcode = barcode,
                identifiers = new List<ItemIdentifier> { new ItemIdentifier(itemIdentifier, barcode.Data) },
                type = ScannedItemType.OFFLINE,
                entryMethod = new BarcodeEntryMethod(action, BarcodeEntryReason.ORDER),
                description = new ItemDescription(itemDescription, itemDescription)
            };
            return scannedItem;
        }

        public void addOrUpdateOfflineItemInActiveOrder(ScannedItem scannedItem, int quantity, long? scannedItemId = null)
        {
            SmartOrder activeOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            bool addToList = scannedItem.entryMethod.action == BarcodeEntryAction.SELECTED;
            List<ScannedItem> existingItems = findExistingItemsForOfflineItem(activeOrder, scannedItem);
            ScannedItem itemToUpdate = null;

            foreach (ScannedItem existingScannedItem in existingItems)
            {
                bool isExistingOfflineItem = existingScannedItem.type == ScannedItemType.OFFLINE;
                if (scannedItemId != null)
                {
                    if (existingScannedItem.id == null) continue;
                    if ((long)scannedItemId == (long)existingScannedItem.id)
                    {
                        itemToUpdate = existingScannedItem;
                        break;
                    }
                    continue;
                }
                else if (scannedItem.type == ScannedItemType.PACKAGE)
                {
                    if (!existingScannedItem.getBarcode().Equals(scannedItem.getBarcode())) continue;
                    itemToUpdate = existingScannedItem;
                    break;
                }
                else if ((existingScannedItem.id != null
                          || !addToList
                          || !(quantity > 0 ? !isExistingOfflineItem : isExistingOfflineItem))
                         && (addToList || !isExistingOfflineItem))
                    continue;
                itemToUpdate = existingScannedItem;
                break;

            }

            if (itemToUpdate == null && existingItems.Count > 0)
            {
                itemToUpdate = existingItems[0];
            }

            bool isRequestedItem = scannedItemId != null && itemToUpdate != null && itemToUpdate.id != null
                                   && (long)scannedItemId == (long)itemToUpdate.id;
            if (!isRequestedItem)
            {
                if (!addToList && quantity > 0 && itemToUpdate != null
                    && itemToUpdate.entryMethod != null
                    && itemToUpdate.entryMethod.action == BarcodeEntryAction.SELECTED)
                {
                    itemToUpdate = null;
                }
            }

            if (itemToUpdate != null && itemToUpdate.entryMethod != null)
            {
                scannedItem.entryMethod = itemToUpdate.entryMethod;
            }

            if (itemToUpdate == null || (itemToUpdate.type != ScannedItemType.OFFLINE
                                         && itemToUpdate.type != ScannedItemType.PACKAGE
                                         && quantity > 0))
            {
                activeOrder.items.Add(scannedItem);
            }
            else if (itemToUpdate != null && (itemToUpdate.type != ScannedItemType.OFFLINE
                                              && itemToUpdate.type != ScannedItemType.PACKAGE))
            {
                activeOrder.items.Remove(itemToUpdate);
            }
            else
            {
                itemToUpdate.quantity += quantity;
            }
            activeOrder.totalItems += quantity;
        }

        private List<ScannedItem> findExistingItemsForOfflineItem(SmartOrder activeOrder, ScannedItem scannedItem)
        {
            List<ScannedItem> itemsList = new List<ScannedItem>();
            foreach (ScannedItem item in activeOrder.items)
            {
                SmartBarcode barcode = item.scannedBarcode;
                if (barcode != null && !string.IsNullOrEmpty(barcode.Data))
                {
                    if (barcode.Equals(scannedItem.scannedBarcode))
                    {
                        itemsList.Add(item);
                    }
                }
            }
            return itemsList;
        }

        public void addOrUpdateKnownItemInActiveOrder(ScannedItem scannedItem, int quantity)
        {
            ScannedItem existingItem = transactionLifecycleManager.GetSmartOrder().items.FirstOrDefault(si => si.scannedBarcode != null && si.scannedBarcode.Equals(scannedItem.scannedBarcode));

            if (existingItem == null && quantity > 0)
            {
                scannedItem.quantity = quantity;
                transactionLifecycleManager.GetSmartOrder().items.Add(scannedItem);
            }
            else if (existingItem != null)
            {
                if (-quantity > existingItem.quantity)
                {
                    transactionLifecycleManager.GetSmartOrder().items.Remove(existingItem);
                }
                else
                {
                    existingItem.quantity += quantity;
                }
            }
            transactionLifecycleManager.GetSmartOrder().totalItems += quantity;
        }

        public void removeItemFromActiveOrderListIfNeccessary()
        {
            foreach (ScannedItem item in new List<ScannedItem>(transactionLifecycleManager.GetSmartOrder().items))
            {
                if (item.quantity <= 0)
                {
                    transactionLifecycleManager.GetSmartOrder().items.Remove(item);
                }
            }
        }
    }
}
