/*
 * Unlocks an order through a service agent resolved from SmartResolver. Initialize stores the
 * order id and an optional operator id, and ExecuteAsync passes them with the callback to the
 * agent and runs it through the base ExecuteAsync before returning the outcome field. The callback
 * saves the returned order and shopper in the transaction lifecycle manager and sets Success.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared {
    public class OrderUnlockActionHandler : ActionHandlerBase, IOrderUnlockActionHandler {
        private long orderId;
        private long? operatorUserId;

        /// <summary>
        /// Call this before ExecuteAsync; otherwise the agent receives orderId 0 and a null
        /// operatorUserId.
        /// </summary>
        public void Initialize(long orderId, long? operatorUserId = null) {
            this.orderId = orderId;
            this.operatorUserId = operatorUserId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync() {
            var serviceAgent = SmartResolver.GetInstance<IOrderUnlockServiceAgent>();
            serviceAgent.Initialize(orderId, operatorUserId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        /// <summary>
        /// Only this callback sets Success, so if the agent never calls back, the outcome stays
        /// whatever the base left.
        /// </summary>
        private void callback(SmartOrder order, Shopper shopper) {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            transactionLifecycleManager.SetShopper(shopper);
            generateOutcome();
        }

        private void generateOutcome() {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
