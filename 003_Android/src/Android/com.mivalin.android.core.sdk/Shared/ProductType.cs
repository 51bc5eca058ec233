/*
 * Product kinds: Item 0, ShoppingBag 1, Coupon 2, Bundle 3.
 */
namespace Shared
{
    public enum ProductType
    {
        Item,
        ShoppingBag,
        Coupon,
        Bundle,
    }
}
