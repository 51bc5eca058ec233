/*
 * Removes one cart, or every cart, from an order. Initialize stores the ids, the removeAll flag
 * and the handler. Execute sends a CartRequest built for the chosen mode, and the inline handler
 * converts the OrderResponse into a SmartOrder and a Shopper.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class RemoveCartServiceAgent : ChangeOrderServiceAgent, IRemoveCartServiceAgent
    {
        private long          cartId;
        private long          orderId;
        private string        url;
        private bool          removeAll;
        
        public void Initialize(long                       orderId, 
                               long                       cartId,
                               bool                       removeAll,
                               Action<SmartOrder,Shopper> callbackAction)
        {
            url                       = SmartResolver.GetInstance<IServiceUrlProvider>().GetRemoveCartFullUrl();
            this.cartId               = cartId;
            this.orderId              = orderId;
            this.removeAll            = removeAll;
            this.callbackAction       = callbackAction;
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // The two CartRequest overloads differ in the type of their second argument. Removing
            // all uses (orderId, removeAll) with a bool; otherwise (cartId, orderId) with two
            // longs. With removeAll true, cartId is not sent at all, and orderId sits in a
            // different position in each call.
            var request = removeAll ? 
                                      new CartRequest(orderId, removeAll) :
                                      new CartRequest(cartId, orderId);

            var parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, response => {
                                                            var smartOrder = convertSmartOrder(response);
                                                            var shopper    = convertShopper(response);
                                                            callbackAction?.Invoke(smartOrder, shopper);
                                                        });
        }
    }
}
