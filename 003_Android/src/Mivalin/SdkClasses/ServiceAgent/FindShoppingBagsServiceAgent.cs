/*
 * Finds the shopping bags configured for a store. Initialize builds the FindShoppingBagRequest
 * once from the store id, Execute sends it, and CallBack converts response.shoppingBags into
 * ShoppingBag objects for the caller.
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
    public class FindShoppingBagsServiceAgent : ServiceAgentBase<ShoppingBagResponse>, IFindShoppingBagsServiceAgent, IServiceAgentBase
    {
        private FindShoppingBagRequest findRequest;
        private Action<System.Collections.Generic.List<ShoppingBag>> successCallback;
        private string url;
        public void Initialize(Action<System.Collections.Generic.List<ShoppingBag>> successCallback, long storeId)
        {
            // The request is built here rather than in Execute, so repeated Execute calls reuse
            // the same store id until Initialize runs again.
            findRequest = new FindShoppingBagRequest(storeId);
            this.successCallback = successCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetFindShoppingBagsUrl();
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, findRequest);
            await GeneralAsyncLoad(httpClientParameters, CallBack);
        }
        public void CallBack(ShoppingBagResponse response)
        {
            ShoppingBagConverter converter = new ShoppingBagConverter();
            // successCallback is invoked directly, so it must be non-null.
            successCallback.Invoke(converter.convert(response.shoppingBags));
        }
    }
}
