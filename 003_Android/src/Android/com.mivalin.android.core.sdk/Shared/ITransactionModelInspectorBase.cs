/*
 * Exposes transaction state to a view model: order, shopper, BU configuration, last scanned
 * barcode and item id, known scanned items and UI flags. It repeats most
 * ITransactionLifecycleManager members, leaves out the wave barcode and user type, and adds saving
 * and restoring of known items.
 */
using com.mivalin.devices.api;
using System.Collections.Generic;

namespace Shared
{
    public interface ITransactionModelInspectorBase : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        SmartOrder GetSmartOrder();
        void SetSmartOrder(SmartOrder smartOrder);

        Shopper GetShopper();
        void SetShopper(Shopper shopper);

        SmartBUConfiguration GetBUConfiguration();

        bool HideScanCartBackButton { get; set; }

        SmartBarcode GetLastScannedBarcode();
        void SetLastScannedBarcode(SmartBarcode barcode);
        void ClearLastScannedBarcode();

        long? GetLastScannedItemId();
        void SetLastScannedItemId(long? scannedItemId);
        void ClearLastScannedItemId();

        List<ScannedItem> GetKnownScannedItems();
        void SetKnownScannedItems(List<ScannedItem> knownScannedItems);
        void ClearKnownScannedItems();

        bool DidAnimateSwipeFirstRow { get; set; }

        bool DidShowWifiPopup{ get; set; }

        bool SplitBill { get; set; }

        bool DidChooseBagsInCurrentOrder { get; set; }

        /// <summary>
        /// Pairs with RestoreKnownItemsState; flags is an int passed alongside the serializer.
        /// </summary>
        void SaveKnownItemsState(ISerializer serializer, int flags);

        void RestoreKnownItemsState(IDeserializer deserializer);
    }
}
