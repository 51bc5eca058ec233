/*
 * Encodes a store id and a wave id into one barcode string, which isValidBarcode can also check.
 */
namespace Shared.MivaLin.Tools.Barcoder
{
    public interface IWaveBarcoder : IBarcoder
    {
        string generate(long storeId, long waveId);
    }
}
