/*
 * Approves the end-user agreement for a customer and hands back the resulting shopper. initialize
 * stores the customer id, the completion handler and the endpoint URL. Execute posts an
 * ApproveEulaRequest through GeneralAsyncLoad, and callback converts the ShopperResponse into a
 * Shopper for the completion handler. initialize must run before Execute, because Execute reads
 * all three fields.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class ApproveEulaServiceAgent : SmartResponseServiceAgentBase<ShopperResponse>, IApproveEulaServiceAgent
    {
        private string               customerId;
        private Action<Shopper>      completion;
        private string               url;

        /// <inheritdoc />
        public void initialize(string customerId, Action <Shopper> completion)
        {
            this.customerId = customerId;
            this.completion = completion;
            url = SmartResolver.GetInstance < IServiceUrlProvider>().GetApproveEulaFullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            ApproveEulaRequest request = new ApproveEulaRequest(customerId);
            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(ShopperResponse response)
        {
            var shopperContract = response.shopper;
            // A fresh ShopperConverter converts the shopper contract on each response before the
            // completion handler sees it.
            Shopper shopper = new ShopperConverter().Convert(shopperContract);
            completion?.Invoke(shopper);
        }
    }
}
