/*
 * Top navigation bar for the scan cart screen that shows the back button only when an order exists
 * and has carts.
 */
using Shared;

namespace com.mivalin.android.core {

    public class ScanCartTopNavBar: DefaultTopNavBar, IScanCartTopNavBar {
        public virtual bool showBackButton() {
            var transactionManager = Shared.SmartResolver.GetInstance<ITransactionLifecycleManager>();
            var smartOrder = transactionManager.GetSmartOrder();

            // A null order is checked before carts, so the Count read never runs on a null order.
            if(smartOrder == null || smartOrder.carts.Count == 0)
                return false;

            return true;
        }
    }
}
