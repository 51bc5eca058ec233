/*
 * Enumerates Item, Cart and None as kinds of current scanned item.
 */
namespace com.mivalin.android.Sampling
{
    public enum CurrentScannedItemType
    {
        Item,
        Cart,
        None
    }
}
