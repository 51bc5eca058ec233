/*
 * Looks up an order by an optional order id and device id, passes the result to the transaction
 * lifecycle manager, and turns it into an outcome. Initialize stores the ids, and ExecuteAsync
 * hands them to the resolved service agent together with the callback. ExecuteAsync then returns
 * the outcome that the callback set.
 */
using MivaLin.ServiceAgent;
using System.Threading.Tasks;


namespace Shared
{
    public class OrderLookupV1ActionHandler : ActionHandlerBase, IOrderLookupV1ActionHandler
    {
        private long? orderId;
        private long? deviceId;
        

        public void Initialize(long? orderId = null, long? deviceId = null)
        {
            this.orderId = orderId;
            this.deviceId = deviceId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IOrderLookupV1ServiceAgent>();
            serviceAgent.Initialize(orderId, deviceId, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(SmartOrder order)
        {
            // The order is stored even when it is null, and this happens before the outcome is
            // chosen.
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);
            generateOutcome(order);
        }

        private void generateOutcome(SmartOrder order)
        {
            // A null order gives DeviceNotInUse, and any other order gives Success.
            outcome = order == null ? ActionHandlerOutcome.DeviceNotInUse : ActionHandlerOutcome.Success;
        }

        protected override void ReportError(SmartException smartException)
        {
            if (smartException.code == (int)Codes.NOT_FOUND_EXCEPTION)
            {
                // Ignore error 80404
                return;
            }
            
            base.ReportError(smartException);
        }
    }
}
