/*
 * How a barcode was entered; itemSelected is an alias of SELECTED, value 2.
 */
namespace Shared
{
    public enum BarcodeEntryAction { SCANNED, KEYED, SELECTED,
 itemSelected = SELECTED}
}
