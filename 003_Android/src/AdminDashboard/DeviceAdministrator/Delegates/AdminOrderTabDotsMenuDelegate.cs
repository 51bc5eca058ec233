/*
 * Builds the three-dots menu for the admin order tab, decides which entries may act for the
 * current order, and runs the allowed ones. Initialize must be called first. It stores the action
 * delegate and resolves the transaction lifecycle manager, which ShouldDoAction and
 * MenuComponentClicked use to read the current order. GetMenuComponents passes a fixed base list
 * through an overridable hook. A click first passes the status gate in ShouldDoAction, then either
 * navigates to rescan or calls back into the action delegate.
 */
using System.Collections.Generic;

namespace Shared
{
    public class AdminOrderTabDotsMenuDelegate :  IAdminOrderTabDotsMenuDelegate, IDotsMenuDelegate
    {
        protected ITransactionLifecycleManager transactionLifecycleManager;

        protected IAdminOrderTabDotsMenuActionDelegate actionDelegate;

        public void Initialize(IAdminOrderTabDotsMenuActionDelegate actionDelegate)
        {
            this.actionDelegate = actionDelegate;
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        }

        /// <summary>
        /// Extension point for subclasses; the base version returns the list unchanged, so the menu
        /// has exactly the four base entries.
        /// </summary>
        protected virtual List<DotsMenuComponent> AddMenuComponnents(List<DotsMenuComponent> baseMenuComponents)
        {
            return baseMenuComponents;
        }

        public List<DotsMenuComponent> GetMenuComponents()
        {
            List<DotsMenuComponent> baseMenuComponents = new List<DotsMenuComponent>
            {
                DotsMenuComponent.Rescan,
                DotsMenuComponent.Override,
                DotsMenuComponent.SwapDevice,
                DotsMenuComponent.EditOrder
            };

            return AddMenuComponnents(baseMenuComponents);
        }

        /// <summary>
        /// Gates a component by the current order's state; with no current order nothing is
        /// allowed.
        /// </summary>
        public virtual bool ShouldDoAction(DotsMenuComponent component)
        {
            var smartOrder = transactionLifecycleManager.GetSmartOrder();
            
            if (smartOrder == null)
                return false;
            
            // When advancedConfiguration is absent, resending to the POS counts as allowed, so
            // EditOrder stays enabled.
            bool allowResendingOrderToPOS = transactionLifecycleManager.GetBUConfiguration().advancedConfiguration?.allowResendingOrderToPOS ?? true;

            // The raw Validated status is checked before the filter status is derived. It allows
            // SwapDevice and Rescan, and EditOrder only when resending is allowed.
            if (smartOrder.status == OrderStatus.Validated)
                return component == DotsMenuComponent.SwapDevice || component == DotsMenuComponent.Rescan || (component == DotsMenuComponent.EditOrder && allowResendingOrderToPOS);

            var orderFilterStatus = new OrderHeaderType(smartOrder).GetFilterStatus();

            switch (orderFilterStatus)
            {
                // Pending approval, failed validation and in-progress orders allow every
                // component.
                case OrderFilterStatus.PendingApproval:
                case OrderFilterStatus.FailedValidation:
                case OrderFilterStatus.InProgress:
                    return true;
                case OrderFilterStatus.Paid:
                    return component == DotsMenuComponent.Rescan;
                case OrderFilterStatus.Validated:
                    return component == DotsMenuComponent.SwapDevice || component == DotsMenuComponent.Rescan || (component == DotsMenuComponent.EditOrder && allowResendingOrderToPOS);
                case OrderFilterStatus.Locked:
                    return component == DotsMenuComponent.Unlock || component == DotsMenuComponent.Rescan;
                // Example: a PendingPayment order with resending disabled allows only Rescan.
                case OrderFilterStatus.PendingPayment:
                    return component == DotsMenuComponent.Rescan || (component == DotsMenuComponent.EditOrder && allowResendingOrderToPOS);
                case OrderFilterStatus.Cancelled:
                    return component == DotsMenuComponent.SwapDevice;
            }

            // Filter statuses not listed above fall through and allow every component.
            return true;
        }

        /// <summary>
        /// A disallowed component returns true without doing anything. False comes back only for a
        /// Rescan on an empty order or for a component with no case below.
        /// </summary>
        public virtual bool MenuComponentClicked(DotsMenuComponent component)
        {
            if (ShouldDoAction(component) == false)
                return true;

            switch (component)
            {
                case DotsMenuComponent.Rescan:
                {
                    // The order here is non-null because ShouldDoAction has already returned true.
                    // An empty order gets an alert instead of the rescan page.
                    if (transactionLifecycleManager.GetSmartOrder().items.Count == 0)
                        SmartPopup.Instance.Alert(new HijackWithNoItemsSmartException());
                    else
                    {
                        SmartNavigator.Instance.Navigate<AdminOrderRescanViewModel>();
                        return true;
                    }

                    break;
                }
                case DotsMenuComponent.Override:
                {
                    actionDelegate.PushOrderToPos();
                    return true;
                }
                case DotsMenuComponent.SwapDevice:
                    {
                        actionDelegate.ShowOrderRecovery();
                        return true;
                    }
                case DotsMenuComponent.EditOrder:
                {
                    actionDelegate.EditOrder();
                    return true;
                }
            }

            return false;
        }
    }
}
