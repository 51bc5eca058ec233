/*
 * Kinds of scanned data pattern; CART is an alias of Cart.
 */
namespace Shared {
    public enum DataPatternType
    {
        Item, Cart, Wave, Order, ManagerApproval, ShoppingBag, Coupon, Bundle,
        CART = Cart
    }
}
