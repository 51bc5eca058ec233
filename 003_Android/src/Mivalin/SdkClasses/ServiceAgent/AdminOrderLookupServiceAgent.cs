/*
 * Looks up an order by id on the admin endpoint and returns both the converted order and its
 * shopper. Execute builds the request and resolves the URL on every call, and callback converts
 * the order together with its itemErrors.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class AdminOrderLookupServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IAdminOrderLookupServiceAgent, IServiceAgentBase
    {
        private long orderId;
        private Action<SmartOrder, Shopper> callbackAction;
        public void Initialize(long orderId, Action<SmartOrder, Shopper> callbackAction)
        {
            this.orderId = orderId;
            this.callbackAction = callbackAction;
        }
        public async Task Execute()
        {
            // The first argument, which OrderLookupV1ServiceAgent fills with a device id, is null
            // here, so the lookup uses the order id alone.
            OrderLookupRequest orderLooupRequest = new OrderLookupRequest(null, orderId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminOrderLookupFullUrl(), orderLooupRequest);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(OrderResponse response)
        {
            SmartOrder converted = new SmartOrderConverter().Convert(response.order, response.itemErrors);
            // With the null-conditional, a reply without an order passes null to ShopperConverter
            // instead of throwing here.
            Shopper shopper = new ShopperConverter().Convert(response.order?.shopper);
            callbackAction?.Invoke(converted, shopper);
        }
    }
}
