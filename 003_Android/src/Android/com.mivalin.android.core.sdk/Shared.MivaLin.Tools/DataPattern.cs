namespace Shared.MivaLin.Tools
{
    // Static helpers for data patterns; BaseViewModel imports it with `using static` and uses no member of it yet
    // (patterns are recognised through IBarcodeDataPattern and IRecognizeDataPatternActionHandler).
    public static class DataPattern
    {
    }
}
