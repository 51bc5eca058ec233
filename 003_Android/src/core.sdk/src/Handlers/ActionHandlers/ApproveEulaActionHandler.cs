/*
 * Approves the EULA for a customer through a resolved service agent, stores the returned shopper,
 * and reports success; GENERAL_EXCEPTION errors are swallowed instead of reported.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared {
    public class ApproveEulaActionHandler : ActionHandlerBase, IApproveEulaActionHandler {
        private string customerId;

        public void initialize(string userId) {
            this.customerId = userId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync() {
            var serviceAgent = SmartResolver.GetInstance<IApproveEulaServiceAgent>();
            serviceAgent.initialize(customerId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(Shopper shopper) {
            // A null shopper leaves the outcome untouched, so Success is set only when a shopper
            // actually comes back.
            if (shopper != null) {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetShopper(shopper);
                outcome = ActionHandlerOutcome.Success;
            }
        }

        /// <summary>
        /// Returns early for GENERAL_EXCEPTION so the base never reports it; every other code goes
        /// through base.ReportError.
        /// </summary>
        protected override void ReportError(SmartException smartException) {
            if (smartException.code == (int)Codes.GENERAL_EXCEPTION)
                return;

            base.ReportError(smartException);
        }
    }
}
