/*
 * Binds the cart rows from a list source, and binds the scanned-cart handling to an
 * IMultipleCartListSize holder.
 */
namespace com.mivalin.android.core
{
    public interface IMultipleCartListBinder
    {
        void BindCartsList(IMultipleCartsListSource source);

        void bindDidScanCart(IMultipleCartListSize multipleCartsRecyclerView);
    }
}
