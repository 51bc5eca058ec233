/*
 * Posts the current order automatically once an intervention approval leaves it in the work list
 * with no unapproved interventions. This happens only when split bill is off and auto-post after
 * approvals is on. The post runs through the supplied delegate, which is also asked to refresh the
 * view when the handler finishes.
 */
using Shared;

namespace com.mivalin.payment.cashier.core
{
    public class CashierInterverntionApprovedListener : IInterverntionApprovedListener
    {
        public void OnIntervertionApproved(IExecuteActionHandlerDelegate executeActionHandlerDelegate)
        {

            var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            var unapprovedCount = SmartResolver.GetInstance<IInterventionModelInspector>().UnapprovedInterventionCount;
            // Requiring a count of zero means only the approval that clears the last intervention
            // triggers the post.
            if (order.status == OrderStatus.WORK_LIST && unapprovedCount == 0)
            {
                var userFlowConf = SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppConfiguration().userFlowConfiguration;
                var splitBillCashier = userFlowConf.allowSplitBill;
                var postAfterApprovals = userFlowConf.autoPostAfterAllInterventionsApproved;
                if (!splitBillCashier && postAfterApprovals)
                {
                    var postOrderActionHandler = SmartResolver.GetInstance<IPostOrderActionHandler>();
                    postOrderActionHandler.Initialize(order.id, order.items);
                    executeActionHandlerDelegate.ExecuteActionHandlerAsync(postOrderActionHandler, true, outcome => postOrdeCallback(outcome, executeActionHandlerDelegate));
                }
            }

        }

        private void postOrdeCallback(ActionHandlerOutcome outcome, IExecuteActionHandlerDelegate executeActionHandlerDelegate)
        {
            // The view refreshes whatever the outcome, with no alert.
            executeActionHandlerDelegate.updateView();
        }
    }
}
