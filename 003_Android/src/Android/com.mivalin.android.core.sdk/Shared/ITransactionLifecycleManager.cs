/*
 * Keeps the current transaction's state: order, shopper, user type, scanned wave and item
 * barcodes, the last scanned item id, known scanned items and per-order flags. Most values come as
 * Get, Set and Clear groups; the order and shopper instead have plain and ForId setters.
 */
using com.mivalin.devices.api;
using System.Collections.Generic;

namespace Shared
{
    public interface ITransactionLifecycleManager : ISavedStateOwner
    {
        SmartOrder GetSmartOrder();
        void SetSmartOrder(SmartOrder smartOrder);
        /// <summary>
        /// Takes the order id as a separate argument from the order object.
        /// </summary>
        void SetSmartOrderForId(SmartOrder smartOrder, long orderId);

        void SetShopper(Shopper shopper);
        /// <summary>
        /// The shopper id is long?, so a call may pass no id.
        /// </summary>
        void SetShopperForId(Shopper shopper, long? shopperId);
        Shopper GetShopper();

        SmartBUConfiguration GetBUConfiguration();

        void SetUserType(LifecycleUserType type);

        bool HideScanCartBackButton { get; set; }

        string GetScannedWaveBarcode();
        void SetScannedWaveBarcode(string barcode);
        void ClearScannedWaveBarcode();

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

        bool DidShowWifiPopup { get; set; }

        bool SplitBill { get; set; }

        bool DidChooseBagsInCurrentOrder {get; set;}

        bool LastActionWasOffline { get; set; }

        void ResetOperator();
        void Reset();
    }

    /// <summary>
    /// Shopper is an alias of Customer; both are 0.
    /// </summary>
    public enum LifecycleUserType
    {
        Customer,
        Operator,
        Shopper = Customer
    }
}
