/*
 * Releases an order and reports the updated order and shopper through the inherited
 * callbackAction. initialize must come before Execute. Execute returns GeneralAsyncLoad's task
 * directly instead of awaiting it.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class ReleaseOrderServiceAgent : ChangeOrderServiceAgent, IReleaseOrderServiceAgent
    {
        private long    orderId;
        private string  url;
        
        /// <inheritdoc />
        public void initialize(long orderId, Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId        = orderId;
            this.callbackAction  = callbackAction;
            this.url            = SmartResolver.GetInstance<IServiceUrlProvider>().GetReleaseOrderFullURL();
        }

        /// <inheritdoc />
        public Task Execute()
        {
            // The request carries only the order id.
            var request    = new ReleaseOrderRequest(orderId);
            var parameters = new HttpClientParameters(url, request);
            return GeneralAsyncLoad(parameters, callback);
        }

        private void callback(OrderResponse response)
        {
            // A null response, or one without an order, gives the handler (null, null) and skips
            // the converters, so handlers must accept nulls.
            if(response == null || response.order == null)
            {
                callbackAction?.Invoke(null, null);
                return;
            }
            var                 smartOrder = convertSmartOrder(response);
            var                 shopper    = convertShopper(response);
            callbackAction?.Invoke(smartOrder, shopper);
        }
    }
}
