/*
 * Keeps the state of the current transaction: the order, the shopper, the business-unit
 * configuration taken from the order's store, the last scanned barcode and item id, and the known
 * scanned items. SetSmartOrder starts or ends the lifecycle when the order changes between null
 * and non-null. Subclasses decide how the abstract UI flags are stored. OnSaveState and
 * OnRestoreState write and read every field in one fixed order, and subclasses append their own
 * state after the base fields.
 */
using System.Collections.Generic;

namespace Shared
{
  public abstract class TransactionModelInspectorBase :
    BaseLifecycleModelInspector,
    ITransactionModelInspectorBase
  {
    /// <summary>
    /// Follows smartOrder through SetSmartOrder, but OnRestoreState reads it from saved data on its
    /// own.
    /// </summary>
    SmartOrder smartOrder;
    Shopper shopper;
    SmartBUConfiguration buConfiguration;

    public List<ScannedItem> knownScannedItems;

    public com.mivalin.devices.api.SmartBarcode lastScannedBarcode { get; set; }
    /// <summary>
    /// -1 means no item. The field starts at 0, so until it is set or cleared GetLastScannedItemId
    /// reports 0 rather than null.
    /// </summary>
    public long lastScannedItemId { get; set; }
    public abstract bool HideScanCartBackButton { get; set; }
    public abstract bool DidAnimateSwipeFirstRow { get; set; }
    public abstract bool DidShowWifiPopup { get; set; }
    public abstract bool SplitBill { get; set; }
    public abstract bool DidChooseBagsInCurrentOrder { get; set; }

    public SmartOrder GetSmartOrder()
    {
      return smartOrder;
    }

    public void SetSmartOrder(SmartOrder smartOrder)
    {
      // Initialize and Clear both run before the new order is stored, so they still see the old
      // value. Replacing one order with another calls neither of them. Clear also drops the
      // shopper, the scan state and the known items.
      if (this.smartOrder == null && smartOrder != null) {
        Initialize();
      } else if (this.smartOrder != null && smartOrder == null) {
        Clear();
      }
      this.smartOrder = smartOrder;
      // An order whose store is null leaves the configuration null, the same as a null order.
      SmartBUConfiguration buConfiguration = null;
      if (smartOrder != null && smartOrder.store != null) {
        buConfiguration = smartOrder.store.configuration;
      }
      this.buConfiguration = buConfiguration;
    }

    public Shopper GetShopper()
    {
      return shopper;
    }

    public void SetShopper(Shopper shopper)
    {
      this.shopper = shopper;
    }

    public SmartBUConfiguration GetBUConfiguration()
    {
      return buConfiguration;
    }

    public com.mivalin.devices.api.SmartBarcode GetLastScannedBarcode()
    {
      return lastScannedBarcode;
    }

    public void SetLastScannedBarcode(com.mivalin.devices.api.SmartBarcode barcode)
    {
      // A barcode with null or empty Data counts as no scan and clears the previous one.
      if (barcode == null || string.IsNullOrEmpty(barcode.Data)) {
        ClearLastScannedBarcode();
        return;
      }
      lastScannedBarcode = barcode;
    } 

    public void ClearLastScannedBarcode()
    {
      lastScannedBarcode = null;
    }

    public long? GetLastScannedItemId()
    {
      if (lastScannedItemId == -1) {
        return null;
      }
      return lastScannedItemId;
    }

    public void SetLastScannedItemId(long? scannedItemId)
    {
      // A null id is stored as -1. A real id of -1 would therefore read back as null.
      if (!scannedItemId.HasValue) {
        lastScannedItemId = -1;
        return;
      }
      lastScannedItemId = scannedItemId.Value;
    }

    public void ClearLastScannedItemId()
    {
      lastScannedItemId = -1;
    }

    public List<ScannedItem> GetKnownScannedItems()
    {
      return knownScannedItems;
    }

    public void SetKnownScannedItems(List<ScannedItem> knownScannedItems)
    {
      this.knownScannedItems = knownScannedItems;
    }

    public void ClearKnownScannedItems()
    {
      knownScannedItems = null;
    }

    public override void Clear()
    {
      // Clears the base lifecycle state before this class's own fields.
      base.Clear();
      smartOrder = null;
      shopper = null;
      buConfiguration = null;
      knownScannedItems = null;
      ClearLastScannedBarcode();
      ClearLastScannedItemId();
    }

    protected override void OnSaveState(ISerializer serializer, int flags)
    {
      serializer.WriteSerializable(smartOrder, flags);
      serializer.WriteSerializable(shopper, flags);
      serializer.WriteSerializable(buConfiguration, flags);
      SaveKnownItemsState(serializer, flags);
      serializer.WriteSerializable(lastScannedBarcode, flags);
      // Writes the raw value, so the -1 marker survives a save and restore.
      serializer.WriteLong(lastScannedItemId);
      serializer.WriteBoolean(HideScanCartBackButton);
      serializer.WriteBoolean(DidAnimateSwipeFirstRow);
      serializer.WriteBoolean(DidShowWifiPopup);
      serializer.WriteBoolean(SplitBill);
      serializer.WriteBoolean(DidChooseBagsInCurrentOrder);
    }

    protected override void OnRestoreState(IDeserializer deserializer)
    {
      // Sets fields directly instead of calling SetSmartOrder, so Initialize does not run and the
      // configuration comes from the stream, not from the order's store.
      smartOrder = deserializer.ReadDeserializable<SmartOrder>();
      shopper = deserializer.ReadDeserializable<Shopper>();
      buConfiguration = deserializer.ReadDeserializable<SmartBUConfiguration>();
      RestoreKnownItemsState(deserializer);
      lastScannedBarcode = deserializer.ReadDeserializable<com.mivalin.devices.api.SmartBarcode>();
      lastScannedItemId = deserializer.ReadLong();
      HideScanCartBackButton = deserializer.ReadBoolean();
      DidAnimateSwipeFirstRow = deserializer.ReadBoolean();
      DidShowWifiPopup = deserializer.ReadBoolean();
      SplitBill = deserializer.ReadBoolean();
      DidChooseBagsInCurrentOrder = deserializer.ReadBoolean();
    }

    public void SaveKnownItemsState(ISerializer serializer, int flags)
    {
      serializer.WriteSerializableList(knownScannedItems, flags);
    }

    public void RestoreKnownItemsState(IDeserializer deserializer)
    {
      knownScannedItems = deserializer.ReadDeserializableList<ScannedItem>();
    }
  }
}
