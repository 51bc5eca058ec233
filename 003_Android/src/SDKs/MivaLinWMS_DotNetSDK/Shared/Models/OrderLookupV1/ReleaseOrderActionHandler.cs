/*
 * Releases an order through the service agent and stores the returned order and shopper on the
 * transaction lifecycle manager, under the order id and the shopper id. With igonreErrors set,
 * network and reported errors are only recorded as an error code on the service error model
 * inspector, instead of going through the inherited handling.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class ReleaseOrderActionHandler : ActionHandlerBase, IReleaseOrderActionHandler
    {
        private long orderId;
        private long? shopperId;
        private bool igonreErrors;

        public void Initialize(long orderId, bool igonreErrors)
        {
            this.orderId = orderId;
            // The shopper id is read here at initialization, not when the release runs, so the
            // returned shopper is stored under the id that was current at Initialize time.
            shopperId = ShopperUtils.getShopperId();
            this.igonreErrors = igonreErrors;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IReleaseOrderServiceAgent>();
            serviceAgent.initialize(orderId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(SmartOrder smartOrder, Shopper shopper)
        {
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrderForId(smartOrder, orderId);
            transactionLifecycleManager.SetShopperForId(shopper, shopperId);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            if (igonreErrors)
            {
                // The resolved inspector is checked for null before its error code is written;
                // this class does not change the outcome on this path.
                IServiceErrorModelInspector serviceErrorModelInspector = SmartResolver.GetInstance<IServiceErrorModelInspector>();
                if (serviceErrorModelInspector != null)
                {
                    serviceErrorModelInspector.errorCode = smartException.code;
                }
            }
            else
            {
                base.handleNetworkException(smartException);
            }
        }

        protected override void ReportError(SmartException smartException)
        {
            if (igonreErrors)
            {
                IServiceErrorModelInspector serviceErrorModelInspector = SmartResolver.GetInstance<IServiceErrorModelInspector>();
                if (serviceErrorModelInspector != null)
                {
                    serviceErrorModelInspector.errorCode = smartException.code;
                }
            }
            else
            {
                base.ReportError(smartException);
            }
        }
    }
}
