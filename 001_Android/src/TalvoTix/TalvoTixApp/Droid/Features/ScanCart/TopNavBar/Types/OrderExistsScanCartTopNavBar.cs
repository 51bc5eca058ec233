/*
 * Shows the scan cart back button unless the transaction lifecycle manager says to hide it.
 */
using Shared;

namespace com.mivalin.android.core
{
    public class OrderExistsScanCartTopNavBar : ScanCartTopNavBar
    {
        public override bool showBackButton()
        {
            // The manager's flag is read on each call, so the answer follows its current state.
            var lifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

            var hideScanCartBackButton = lifecycleManager.HideScanCartBackButton;

            return !hideScanCartBackButton;
        }
    }
}
