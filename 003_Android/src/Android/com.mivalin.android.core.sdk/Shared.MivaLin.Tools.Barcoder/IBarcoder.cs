/*
 * Checks a barcode string; the order recovery, wave and manager approval barcoders extend it.
 */
namespace Shared.MivaLin.Tools.Barcoder
{
    public interface IBarcoder
    {
        bool isValidBarcode(string barcode);
    }
}
