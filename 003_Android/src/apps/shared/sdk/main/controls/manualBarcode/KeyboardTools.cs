namespace com.mivalin.android.core.sdk.controls.manualBarcode
{
    // Static keyboard helpers; ManualBarcodeViewHolder imports it with `using static` and uses no member of it yet
    // (it hides the keyboard itself through IKeyboardDismissable).
    public static class KeyboardTools
    {
    }
}
