/*
 * Sends an order rescan request through a service agent and turns its callbacks into an outcome.
 * Call initialize with the order id before ExecuteAsync, which resolves the agent, passes it the
 * id and successCallback, awaits the base run, then returns the outcome the callbacks set.
 */
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

namespace Shared
{
    public class OrderRescanActionHandler : ActionHandlerBase, IOrderRescanActionHandler
    {
        long orderId;

        public void initialize(long orderId)
        {
            this.orderId = orderId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var agent = SmartResolver.GetInstance<IOrderRescanServiceAgent>();
            agent.initialize(orderId, successCallback);

            await ExecuteAsync(agent);

            return outcome;
        }

        protected void successCallback()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        /// <summary>
        /// A network failure becomes Offline, while errors and warnings both become Failed, so
        /// callers cannot tell those two apart.
        /// </summary>
        protected override void handleNetworkException(SmartException smartException) { outcome = ActionHandlerOutcome.Offline; }
        protected override void ReportError(SmartException smartException) { outcome = ActionHandlerOutcome.Failed; }
        protected override void ReportWarning(SmartWarning smartWarning) { outcome = ActionHandlerOutcome.Failed; }
    }
}
