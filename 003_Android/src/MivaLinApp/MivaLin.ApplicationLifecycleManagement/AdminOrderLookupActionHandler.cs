/*
 * Looks up an order by id through a resolved service agent and turns the result into an
 * ActionHandlerOutcome. Call initialize with the id first, then ExecuteAsync. ExecuteAsync passes
 * the id and the callback to the agent and runs it through the base class. The callback stores the
 * returned order and shopper in the transaction lifecycle manager and refreshes the currency info.
 * Not-found errors are reported as a missing service instead of the base error report.
 */
using System;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class AdminOrderLookupActionHandler : ActionHandlerBase, IAdminOrderLookupActionHandler
    {
        private long orderId;

        /// <summary>
        /// Must be called before ExecuteAsync, because ExecuteAsync passes this stored id to the
        /// service agent.
        /// </summary>
        public void initialize(long orderId)
        {
            this.orderId = orderId;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IAdminOrderLookupServiceAgent>();
            serviceAgent.Initialize(orderId, callback);
            await ExecuteAsync(serviceAgent);
            // Returns the outcome field, which the callback sets through generateOutcome.
            return outcome;
        }

        private void callback(SmartOrder order, Shared.Shopper shopper)
        {
            var manager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            manager.SetSmartOrder(order);
            manager.SetShopper(shopper);
            // Runs after the manager holds the new order and shopper, so the currency info is
            // refreshed from that state.
            Shared.MivaLin.Views.Converters.SmartCurrency.updateInfo();
            generateOutcome(order);
        }

        private void generateOutcome(SmartOrder order)
        {
            // A null order gives AdminOrderLookupError even when the service call itself
            // succeeded.
            outcome = order == null ? ActionHandlerOutcome.AdminOrderLookupError : ActionHandlerOutcome.AdminOrderLookupOk;
        }

        protected override void ReportError(SmartException smartException)
        {
            // A NOT_FOUND code goes to ReportServiceNotFound and returns early, so the base error
            // report is skipped.
            if (smartException.code == (int)Codes.NOT_FOUND_EXCEPTION)
            {
                ReportServiceNotFound();
                return;
            }

            base.ReportError(smartException);
        }
    }
}
