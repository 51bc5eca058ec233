/*
 * Asks a remove-cart service agent to delete one cart line, or all of an order's carts when the
 * flag is set, then replaces the current order and shopper with what comes back. One of the two
 * Initialize overloads must run before ExecuteAsync, and all three fields are passed to the agent
 * whichever overload was used.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class RemoveCartActionHandler : ActionHandlerBase, IRemoveCartActionhandler
    {
        private long cartId;
        private long orderId;
        private bool removeAll;

        public void Initialize(long cartId, long orderId)
        {
            this.cartId = cartId;
            this.orderId = orderId;
        }

        /// <summary>
        /// This overload leaves cartId as it was (0 on a new instance), and the other overload
        /// likewise leaves removeAll unchanged, so a reused instance passes earlier values on to
        /// the agent.
        /// </summary>
        public void Initialize(long orderId, bool removeAll)
        {
            this.orderId = orderId;
            this.removeAll = removeAll;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IRemoveCartServiceAgent serviceAgent = SmartResolver.GetInstance<IRemoveCartServiceAgent>();
            serviceAgent.Initialize(orderId, cartId, removeAll, callbackAction);

            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        /// <summary>
        /// Order and shopper are stored on the transaction manager before the outcome is marked
        /// Success, so the new state is in place by the time success is recorded.
        /// </summary>
        private void callbackAction(SmartOrder order, Shopper shopper)
        {
            var transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionManager.SetSmartOrder(order);
            transactionManager.SetShopper(shopper);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
