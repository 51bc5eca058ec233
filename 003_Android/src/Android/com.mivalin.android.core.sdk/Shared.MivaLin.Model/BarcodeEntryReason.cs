/*
 * Says how a barcode entered the order: ORDER 0 to OPERATOR 2, EditOrder 3, BYOB 4.
 */
namespace Shared.MivaLin.Model
{
    public enum BarcodeEntryReason
    {
        ORDER,
        RECOMMENDATION,
        OPERATOR,
        EditOrder,
        BYOB
    }
}
