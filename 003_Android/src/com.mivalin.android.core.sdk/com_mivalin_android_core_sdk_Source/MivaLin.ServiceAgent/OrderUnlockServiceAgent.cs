/*
 * Unlocks an order, optionally on behalf of an operator. Initialize stores the order id, the
 * operator id and the handler, putting the handler in the inherited callbackAction. Execute posts
 * an OrderUnlockRequest, and successCallback turns the OrderResponse into a SmartOrder and a
 * Shopper with the inherited converters.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class OrderUnlockServiceAgent: ChangeOrderServiceAgent, IOrderUnlockServiceAgent
    {
        private long      orderId;
        /// <summary>
        /// Nullable and passed to the request as is, so the request can be sent without an
        /// operator.
        /// </summary>
        private long?     operatorUserId;
        private string    url;

        /// <inheritdoc />
        public void Initialize(long orderId, long? operatorUserId, Action<SmartOrder, Shopper> successCallback)
        {
            this.orderId        = orderId;
            this.operatorUserId = operatorUserId;
            // Stored in the field inherited from ChangeOrderServiceAgent, which successCallback
            // later invokes.
            this.callbackAction = successCallback;
            url = SmartResolver.GetInstance < IServiceUrlProvider>().GetOrderUnlockFullURL();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            OrderUnlockRequest request = new OrderUnlockRequest(orderId, operatorUserId);

            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }
        private void successCallback(OrderResponse response)
        {
            var                 smartOrder = convertSmartOrder(response);
            var                 shopper = convertShopper(response);
            callbackAction?.Invoke(smartOrder, shopper);
        }
    }
}
