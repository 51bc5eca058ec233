/*
 * Removes shopping bags from an order and returns the updated order and shopper. Initialize keeps
 * the bag list, order id and callback, and Execute converts the bags into contracts and sends them
 * with the order id in a ShoppingBagRequest.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class RemoveShoppingBagsServiceAgent : ChangeOrderServiceAgent, IRemoveShoppingBagsServiceAgent, IServiceAgentBase
    {
        private List<ScannedShoppingBag> bags;
        private long orderId;
        public void Initialize(List<ScannedShoppingBag> bags, long orderId, Action<SmartOrder, Shopper> successCallback)
        {
            this.bags = bags;
            this.orderId = orderId;
            callbackAction = successCallback;
        }
        public async Task Execute()
        {
            // Conversion runs on every Execute and nothing is cached, so the bags passed to the
            // latest Initialize are the ones sent.
            ShoppingBagConverter converter = new ShoppingBagConverter();
            ShoppingBagRequest request = new ShoppingBagRequest(converter.convert(bags), orderId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(SmartResolver.GetInstance<IServiceUrlProvider>().GetRemoveShoppingBagsUrl(), request);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(OrderResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }
    }
}
