/*
 * Adds a re-post action to the admin order tab's dots menu for the current order, based on
 * business-unit configuration and the order's filter status. AddMenuComponnents places the item
 * after ReportOrder. ShouldDoAction enables re-posting and disables reporting for the same set of
 * statuses. A click on the item opens a confirmation popup. On confirm, a post-order action
 * handler runs on the current order, the view is refreshed, and a success alert follows when the
 * outcome is POST_ORDER_AND_FINALIZE.
 */
using Shared;
using System;
using System.Collections.Generic;

namespace com.mivalin.payment.cashier.core
{
    public class CashierAdminOrderTabDotsMenuDelegate : AdminOrderTabDotsMenuDelegate
    {
        protected override List<DotsMenuComponent> AddMenuComponnents(List<DotsMenuComponent> baseMenuComponents)
        {
            var list = base.AddMenuComponnents(baseMenuComponents);

            var order = transactionLifecycleManager.GetSmartOrder();
            if (order != null)
            {
                var advancedConf = transactionLifecycleManager.GetBUConfiguration().advancedConfiguration;
                // If the advanced configuration or its flag is missing, re-posting is allowed by
                // default.
                var allowResendingOrderToPOS = advancedConf?.allowResendingOrderToPOS ?? true;

                var orderHeader = new OrderHeaderType(order);
                var orderFilterStatus = orderHeader.GetFilterStatus();
                if (allowResendingOrderToPOS)
                {
                    if (orderFilterStatus == OrderFilterStatus.READY_FOR_PAYMENT 
                        || orderFilterStatus == OrderFilterStatus.PAID)
                    {
                        // The index comes from baseMenuComponents, not from the list returned by
                        // base. If ReportOrder sits at index 2 there, RePostOrder goes to index 3.
                        // If ReportOrder is absent, IndexOf gives -1 and the item is inserted at
                        // index 0.
                        list.Insert(baseMenuComponents.IndexOf(DotsMenuComponent.ReportOrder) + 1,
                            DotsMenuComponent.RePostOrder);
                    }
                }

            }

            return list;
        }

        public override bool ShouldDoAction(DotsMenuComponent component)
        {
            var order = transactionLifecycleManager.GetSmartOrder();
            if (order == null)
            {
                // Without a current order, no component is actionable and the base decision is
                // never consulted.
                return false;
            }
            var orderFilterStatus = new OrderHeaderType(order).GetFilterStatus();

            if (component == DotsMenuComponent.RePostOrder)
            {
                // Re-posting is enabled for READY_FOR_PAYMENT, PAID and UNAUTHORIZED_ALERT and
                // disabled for every other status.
                switch (orderFilterStatus)
                {
                    case OrderFilterStatus.READY_FOR_PAYMENT:
                    case OrderFilterStatus.PAID:
                    case OrderFilterStatus.UNAUTHORIZED_ALERT:
                        return true;
                    default:
                        return false;
                }
            }
            else if (component == DotsMenuComponent.ReportOrder)
            {
                // ReportOrder is turned off for these three statuses. Other statuses fall through
                // to the base class.
                switch (orderFilterStatus)
                {
                    case OrderFilterStatus.READY_FOR_PAYMENT:
                    case OrderFilterStatus.PAID:
                    case OrderFilterStatus.UNAUTHORIZED_ALERT:
                        return false;
                }
            }

            return base.ShouldDoAction(component);


        }

        public override bool MenuComponentClicked(DotsMenuComponent component)
        {
            // The check is repeated here, so a click on an order that is no longer eligible goes
            // to base handling instead.
            if (component == DotsMenuComponent.RePostOrder && ShouldDoAction(component))
            {
                RePostOrder();
                return true;
            }

            return base.MenuComponentClicked(component);
        }

        private void RePostOrder()
        {
            // The callback receives the user's choice. Cancelling does nothing.
            SmartPopup.Instance.Confirm(new RePostOrderSmartException(), null, (confirm) =>
            {
                if (confirm)
                {
                    executePostOrderActionHandler();
                }
            });
        }

        private void executePostOrderActionHandler()
        {
            var postOrderActionHandler = SmartResolver.GetInstance<IPostOrderActionHandler>();
            var order = transactionLifecycleManager.GetSmartOrder();
            // The handler must be initialized with the order's id and items before it is executed.
            postOrderActionHandler.Initialize(order.id, order.items);
            actionDelegate.ExecuteActionHandlerAsync(postOrderActionHandler, true, postOrdeCallback);

        }

        private void postOrdeCallback(ActionHandlerOutcome outcome)
        {
            // The view refreshes for every outcome. Only POST_ORDER_AND_FINALIZE additionally
            // shows the success alert.
            actionDelegate.updateView();

            if (outcome == ActionHandlerOutcome.POST_ORDER_AND_FINALIZE)
            {
                SmartPopup.Instance.Alert(new RePostOrderSuccessSmartException(), null);
            }
        }
    }
}
