namespace com.mivalin.android.core.sdk.tools
{
    // Static animation helpers; ScannerViewAssociator and ManualBarcodeViewHolder import it with `using static`
    // and use no member of it yet.
    public static class AnimationTools
    {
    }
}
