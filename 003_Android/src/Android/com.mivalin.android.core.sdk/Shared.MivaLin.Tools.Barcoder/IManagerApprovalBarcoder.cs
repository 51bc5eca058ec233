/*
 * Produces a manager approval barcode string for a user id; inherited isValidBarcode checks such
 * strings.
 */
namespace Shared.MivaLin.Tools.Barcoder
{
    public interface IManagerApprovalBarcoder : IBarcoder
    {
        string generate(long userId);
    }
}
