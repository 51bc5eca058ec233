
/*
 * Customer-side transaction state. It stores the UI flags that the base leaves abstract, adds a
 * scanned wave barcode, and saves and restores the bags inspector's state after the base fields.
 */
namespace Shared
{
  public class CustomerTransactionModelInspector :
    TransactionModelInspectorBase,
    ICustomerTransactionModelInspector
  {
    /// <summary>
    /// Resolved when the object is built. The null-conditional calls below skip it if the resolver
    /// returns null.
    /// </summary>
    IBagsModelInspector bagsModelInspector = SmartResolver.GetInstance<IBagsModelInspector>();

    public override bool HideScanCartBackButton { get; set; }

    public override bool DidAnimateSwipeFirstRow { get; set; }

    public override bool DidShowWifiPopup { get; set; }

    string scannedWaveBarcode { get; set; }

    public override bool SplitBill { get; set; }

    public override bool DidChooseBagsInCurrentOrder { get; set; }

    public string GetScannedWaveBarcode() {
      return scannedWaveBarcode;
    }

    public void SetScannedWaveBarcode(string barcode) {
      scannedWaveBarcode = barcode;
    }

    public void ClearScannedWaveBarcode() {
      scannedWaveBarcode = null;
    }

    /// <summary>
    /// Resets only the wave barcode, the bag choice and the split bill. The other UI flags keep
    /// their values.
    /// </summary>
    public override void Clear() {
      base.Clear();
      ClearScannedWaveBarcode();
      DidChooseBagsInCurrentOrder = false;
      SplitBill = false;
    }

    /// <summary>
    /// Bags state follows the base fields in the stream, and restore reads it in the same place.
    /// The wave barcode is not written.
    /// </summary>
    protected override void OnSaveState(ISerializer serializer, int flags)
    {
      base.OnSaveState(serializer, flags);
      bagsModelInspector?.SaveState(serializer, flags);
    }

    protected override void OnRestoreState(IDeserializer deserializer)
    {
      base.OnRestoreState(deserializer);
      bagsModelInspector?.RestoreState(deserializer);
    }
  }
}
