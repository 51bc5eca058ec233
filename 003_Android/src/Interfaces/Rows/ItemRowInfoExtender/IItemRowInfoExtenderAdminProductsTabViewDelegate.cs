/*
 * Delegate that sets up an admin-products-tab row from a ScannedItem.
 */
using Shared;

namespace com.mivalin.android.core.sdk
{
    public interface IItemRowInfoExtenderAdminProductsTabViewDelegate
    {
        public void Initilize(IAdminProductsTabItemInfoExtenderRow row, ScannedItem scannedItem);
    }
}
