/*
 * Loads admin order details and enters edit mode by running action handlers through a delegate
 * supplied in Initialize, which takes the handler, a flag and a completion callback. Lookups pass
 * their outcome to the optional callback. Edit mode first takes over the current order for the
 * operator and navigates to the editor only on Success.
 */
using MivaLin.ServiceAgent;
using System;

namespace Shared
{
    public class AdminLookupOrderDetailsHandler : IAdminOrderDetailsHandler
    {
        protected Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync;

        public void Initialize(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null)
        {
            // Initialize must run with a non-null delegate before any other call, because every
            // method below invokes it without checking.
            this.executeActionHandlerAsync = executeActionHandlerAsync;
        }

        public virtual void GetOrderDetails(long orderId, Action<ActionHandlerOutcome> callback = null)
        {
            var AdminOrderLookupActionHandler = SmartResolver.GetInstance<IAdminOrderLookupActionHandler>();
            AdminOrderLookupActionHandler.initialize(orderId);
            executeActionHandlerAsync(AdminOrderLookupActionHandler, true, (outcome) =>
            {
                if (callback != null)
                {
                    callback(outcome);
                }
            });
        }

        public virtual void EnterEditMode()
        {
            ExecuteHijackOrderActionHandler();
        }

        void ExecuteHijackOrderActionHandler()
        {
            var hijackOrderActionHandler = SmartResolver.GetInstance<IHijackOrderActionHandler>();
            var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            // Both an operator id and a loaded order are required here, or the call throws before
            // any request is made.
            hijackOrderActionHandler.Initialize(userLifecycleManager.GetOpertorId().Value, transactionLifecycleManager.GetSmartOrder().id);
            executeActionHandlerAsync(hijackOrderActionHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    SmartResolver.GetInstance<IAdminNavigatior>().NavigateToEditOrder();
                } else if (outcome == ActionHandlerOutcome.OrderAlreadyPushed)
                {
                    // An already pushed order shows an alert; other failures produce no action
                    // here.
                    SmartPopup.Instance.Alert(new OrderPushedExcpetion());
                }
            });
        }
    }
}
