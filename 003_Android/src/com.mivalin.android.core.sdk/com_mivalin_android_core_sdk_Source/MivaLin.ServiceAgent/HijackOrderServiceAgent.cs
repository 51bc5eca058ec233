/*
 * Sends a request to take over an order and delivers the result to a caller-supplied callback as a
 * converted order and shopper. Initialize must run before Execute: it stores the ids and callback
 * and resolves the endpoint URL once. Execute posts the request through the base loader and hands
 * it the private success handler. An "already pushed" warning is turned into an exception carrying
 * the converted order, and other warnings follow the base handling.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class HijackOrderServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IHijackOrderServiceAgent
    {
        /// <summary>
        /// Set by Initialize and invoked with the null-conditional operator, so a null callback
        /// skips delivery without failing.
        /// </summary>
        private Action <SmartOrder, Shopper>  callbackAction;
        private long operatorId;
        private long orderId;
        private string url;

        private SmartOrderConverter smartOrderConverter = new SmartOrderConverter();
        private ShopperConverter shopperConverter = new ShopperConverter();

        /// <inheritdoc />
        public void Initialize(long operatorId, long orderId, Action <SmartOrder, Shopper> successCallback)
        {
            this.operatorId = operatorId;
            this.orderId = orderId;
            this.callbackAction = successCallback;
            // The URL is fixed at Initialize time, so Execute before Initialize posts to a null
            // URL.
            this.url = SmartResolver.GetInstance < IServiceUrlProvider>().GetHijackOrderFullURL();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            object obj = new HijackOrderRequest(orderId, operatorId);
            HttpClientParameters parameters = new HttpClientParameters(this.url, obj);
            // The base loader gets the private handler rather than callbackAction, so the caller
            // only ever receives converted objects.
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(OrderResponse response)
        {
            var smartOrder = smartOrderConverter.Convert(response.order, response.itemErrors);
            // When the response has no order, the null-conditional passes null to the shopper
            // converter.
            var shopper    = shopperConverter.Convert(response.order?.shopper);
            callbackAction?.Invoke(smartOrder, shopper);
        }

        protected override bool ReportWarning(SmartWarning smartWarning, Action <OrderResponse> successCallback, OrderResponse response)
        {
            // With this code, the call ends in an exception that carries the converted order and
            // shopper instead of the base warning handling; every other code goes to the base.
            if (smartWarning.code == (int)Codes.ERROR_CODE_ORDER_ALREADY_PUSHED)
            {
                var smartOrder = smartOrderConverter.Convert(response.order, response.itemErrors);
                var shopper    = shopperConverter.Convert(response.order?.shopper);
                throw new OrderSmartWarning(smartWarning, smartOrder, shopper);
            }
            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}
