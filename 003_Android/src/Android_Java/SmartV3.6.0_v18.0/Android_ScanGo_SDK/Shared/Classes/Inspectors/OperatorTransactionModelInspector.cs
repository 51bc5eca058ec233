
/*
 * Operator-side transaction state. The base's UI flags have fixed values and their setters discard
 * writes. The state of four more inspectors is saved and restored after the base fields.
 */
namespace Shared
{
  public class OperatorTransactionModelInspector :
    TransactionModelInspectorBase,
    IOperatorTransactionModelInspector
  {
    IEditModeModelInspector editModeModelInspector = SmartResolver.GetInstance<IEditModeModelInspector>();
    IValidationOverrideReasonsListModelInspector validationOverrideModelInspector = SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>();
    IDepartmentsModelInspector departmentsModelInspector = SmartResolver.GetInstance<IDepartmentsModelInspector>();
    ILinkedItemBarcodesModelInspector linkedItemBarcodesModelInspector = SmartResolver.GetInstance<ILinkedItemBarcodesModelInspector>();

    /// <summary>
    /// The base restore still reads a boolean for each of these flags and assigns it here. The
    /// value is thrown away, but the stream still moves past it, so the operator fields that follow
    /// stay aligned.
    /// </summary>
    public override bool HideScanCartBackButton {
      get => true;
      set {}
    }

    public override bool DidAnimateSwipeFirstRow {
      get => true;
      set {}
    }

    public override bool DidShowWifiPopup {
      get => true;
      set {}
    }

    public override bool SplitBill {
      get => false;
      set {}
    }

    public override bool DidChooseBagsInCurrentOrder {
      get => true;
      set {}
    }

    /// <summary>
    /// Only delegates to the base class. These inspectors hold no extra fields to reset.
    /// </summary>
    public override void Clear() {
      base.Clear();
    }

    protected override void OnSaveState(ISerializer serializer, int flags)
    {
      base.OnSaveState(serializer, flags);
      // The first three inspectors must be resolved, or this call throws. If the linked-barcodes
      // inspector is null, it is skipped both here and on restore, so both sides keep the same
      // order.
      editModeModelInspector.SaveState(serializer, flags);
      validationOverrideModelInspector.SaveState(serializer, flags);
      departmentsModelInspector.SaveState(serializer, flags);
      linkedItemBarcodesModelInspector?.SaveState(serializer, flags);
    }

    protected override void OnRestoreState(IDeserializer deserializer)
    {
      base.OnRestoreState(deserializer);
      editModeModelInspector.RestoreState(deserializer);
      validationOverrideModelInspector.RestoreState(deserializer);
      departmentsModelInspector.RestoreState(deserializer);
      linkedItemBarcodesModelInspector?.RestoreState(deserializer);
    }
  }
}
