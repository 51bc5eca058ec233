/*
 * Fetches one order by id through the order-list action handler, and tells whether an order is
 * paid.
 */
using System;

namespace Shared
{
    public class OrderStatusChecker
    {
        public void getUpdatedOrder(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> actionHandlerExecuter, long id, bool showHud, Action<OrderHeaderType> completion)
        {
            IOrderListActionHandler actionHandler = SmartResolver.GetInstance<IOrderListActionHandler>();
            actionHandler.Initialize(id);
            // The caller supplies the executer, so how the handler runs and whether the progress
            // indicator shows is up to it; completion gets null for any outcome other than
            // GetOrderListOk.
            actionHandlerExecuter(actionHandler, showHud, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.GetOrderListOk)
                {
                    IOrderListModelInspector orderListInspector = SmartResolver.GetInstance<IOrderListModelInspector>();

                    if (orderListInspector != null)
                    {
                        // Filters by the id as text; the first match is passed to completion, and
                        // no match gives null.
                        orderListInspector.Filter(id.ToString());
                    }

                    if (orderListInspector.FilteredOrderes.Count > 0)
                    {
                        completion?.Invoke(orderListInspector.FilteredOrderes[0]);
                    }
                    else
                    {
                        completion?.Invoke(null);
                    }

                }
                else
                {
                    completion?.Invoke(null);
                }
            });
        }

        public bool checkOrderPaid(OrderHeaderType order)
        {
            return order.status == OrderStatus.Paid;
        }
    }
}
