/*
 * Looks up an order on the V1 endpoint by an optional order id and an optional device id, and
 * passes only the converted order to the caller. Unlike AdminOrderLookupServiceAgent, no shopper
 * is produced.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class OrderLookupV1ServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderLookupV1ServiceAgent, IServiceAgentBase
    {
        /// <summary>
        /// Both ids are nullable and forwarded as they are, so a lookup may name only the device,
        /// only the order, or both.
        /// </summary>
        private long? orderId;
        private long? deviceId;
        private string url;
        private Action<SmartOrder> callbackAction;
        public void Initialize(long? orderId, long? deviceId, Action<SmartOrder> callbackAction)
        {
            this.orderId = orderId;
            this.deviceId = deviceId;
            this.callbackAction = callbackAction;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderLookupV1FullUrl();
        }
        public async Task Execute()
        {
            OrderLookupRequest orderLooupRequest = new OrderLookupRequest(deviceId, orderId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, orderLooupRequest);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(OrderResponse response)
        {
            // itemErrors travel with the order into SmartOrderConverter.
            SmartOrder converted = new SmartOrderConverter().Convert(response.order, response.itemErrors);
            callbackAction?.Invoke(converted);
        }
    }
}
