/*
 * Admin order-details flow that first tries to take over the order for the current operator. It
 * falls back to a plain lookup only when that attempt ends with HijackFailed.
 */
using MivaLin.ServiceAgent;
using System;

namespace Shared
{
    public class AdminHijackOrderDetailsHandler : AdminLookupOrderDetailsHandler
    {
        public override void GetOrderDetails(long orderId, Action<ActionHandlerOutcome> callback = null)
        {
            var hijackOrderActionHandler = SmartResolver.GetInstance<IHijackOrderActionHandler>();
            var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            // Value throws if the operator id is null, so an operator id must be available before
            // this runs.
            hijackOrderActionHandler.Initialize(userLifecycleManager.GetOpertorId().Value, orderId);
            executeActionHandlerAsync(hijackOrderActionHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.HijackFailed)
                {
                    base.GetOrderDetails(orderId, callback);
                } else
                {
                    if (callback != null)
                    {
                        callback(outcome);
                    }
                }
            });
        }

        public override void EnterEditMode()
        {
            // Edit mode opens directly when an order is already loaded, without the takeover call
            // the base class makes; with no order loaded, nothing happens.
            if (SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder() != null)
            {
                SmartResolver.GetInstance<IAdminNavigatior>().NavigateToEditOrder();
            }
            
        }

    }
}
