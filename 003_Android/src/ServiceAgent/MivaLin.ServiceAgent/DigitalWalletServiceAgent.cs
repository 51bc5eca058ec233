/*
 * Starts a digital-wallet payment for an order. Execute posts the order id to the
 * pay-with-digital-wallet URL and passes the returned deep link, wrapped in an
 * ExternalCheckoutDeepLink, to the callback set in Initialize.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
    public class DigitalWalletServiceAgent : SmartResponseServiceAgentBase<DigitalWalletPaymentResponse>,
                                             IDigitalWalletServiceAgent
    {
        long orderId;
        Action<ExternalCheckoutDeepLink> callbackAction;
        string url;

        public void Initialize(long orderId, Action<ExternalCheckoutDeepLink> callbackAction)
        { 
            this.orderId = orderId;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetPayWithDigitalWalletUrl();
        }

        public async Task Execute()
        {
            var bodyContent = new DigitalWalletOrderRequest(this.orderId);
            var requestParameters = new HttpClientParameters(this.url, bodyContent);
            await GeneralAsyncLoad(requestParameters, callback);
        }

        private void callback(DigitalWalletPaymentResponse response)
        {
            // Only deepLink is copied from the response; any other fields it has are dropped, and
            // a null deepLink is passed on as null.
            var result = new ExternalCheckoutDeepLink
            {
                deepLink = response.deepLink
			};
            
            this.callbackAction?.Invoke(result);
        }
    }
}
