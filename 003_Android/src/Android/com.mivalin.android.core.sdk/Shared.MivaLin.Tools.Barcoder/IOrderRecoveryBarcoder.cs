/*
 * Encodes an order id into a recovery barcode string, which isValidBarcode can also check.
 */
namespace Shared.MivaLin.Tools.Barcoder
{
    public interface IOrderRecoveryBarcoder : IBarcoder
    {
        string generate(long orderId);
    }
}
