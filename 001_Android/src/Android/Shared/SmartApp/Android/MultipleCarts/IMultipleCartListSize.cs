/*
 * Exposes a settable flag that tells whether there are any carts.
 */
namespace com.mivalin.android.core
{
    public interface IMultipleCartListSize
    {
        bool HasCarts { get; set; }
    }
}
