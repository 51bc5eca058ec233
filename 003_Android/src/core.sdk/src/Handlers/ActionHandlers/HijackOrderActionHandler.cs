/*
 * Takes over an order for an operator through a resolved service agent. On success, the callback
 * stores the order and shopper, refreshes SmartCurrency info and sets Success. The overridden
 * reporters turn certain warning and error codes into specific outcomes instead of passing them to
 * the base.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Views.Converters;

namespace Shared {
    public class HijackOrderActionHandler : ActionHandlerBase, IHijackOrderActionHandler {
        private long operatorId;
        private long orderId;

        /// <summary>
        /// Call this before ExecuteAsync so the agent receives the intended operator and order ids.
        /// </summary>
        public void Initialize(long operatorId, long orderId) {
            this.operatorId = operatorId;
            this.orderId = orderId;
        }
        public async Task<ActionHandlerOutcome> ExecuteAsync() {
            var serviceAgent = SmartResolver.GetInstance<IHijackOrderServiceAgent>();
            serviceAgent.Initialize(operatorId, orderId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        protected override void ReportWarning(SmartWarning smartWarning) {
            // Only OrderSmartWarning carries the order that needs to be stored; OrderSmartWarning
            // instances with any other code are neither stored nor passed to the base.
            if (smartWarning is OrderSmartWarning) {
                if (smartWarning.code == (int)Codes.ERROR_CODE_ORDER_ALREADY_PUSHED) {
                    OrderSmartWarning orderSmartWarning = smartWarning as OrderSmartWarning;
                    SmartOrder smartOrder = orderSmartWarning.smartOrder;
                    // Stores the order from the warning so later screens see the pushed order,
                    // then sets OrderAlreadyPushed instead of Success.
                    SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(smartOrder);
                    outcome = ActionHandlerOutcome.OrderAlreadyPushed;
                }
            }
            else {
                // Non-order warnings with code 222 become HijackFailed; all other warnings go to
                // the base reporter.
                if (smartWarning.code == 222)
                    outcome = ActionHandlerOutcome.HijackFailed;
                else
                    base.ReportWarning(smartWarning);
            }
        }

        protected override void ReportError(SmartException smartException) {
            // Either of these two codes ends the hijack with HijackFailed without reporting an
            // error; other errors reach the base.
            if ((smartException.code == 222) || (smartException.code == (int)Codes.ERROR_CODE_ONLY_HIJACKABLE_ORDER_STATUS_ARE_ALLOWED))
                outcome = ActionHandlerOutcome.HijackFailed;
            else
                base.ReportError(smartException);
        }

        private void callback(SmartOrder order, Shopper shopper) {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            transactionLifecycleManager.SetShopper(shopper);
            // Refreshes currency info after the new order is stored.
            SmartCurrency.updateInfo();
            generateOutcome();
        }

        private void generateOutcome() {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
