/*
 * Asks the server to delete one bundle by id and hands the resulting order and shopper to a
 * caller-supplied action; initialize must run before Execute so the id and action are set.
 */
using Shared;
using System;
using System.Threading.Tasks;

namespace MivaLin.ServiceAgent
{
    public class DeleteBundleServiceAgent : ChangeOrderServiceAgent, IDeleteBundleServiceAgent
    {
        private long bundleId;
        public void initialize(long bundleId ,Action<SmartOrder, Shopper> callbackAction)
        {
            this.bundleId = bundleId;
            this.callbackAction = callbackAction;
        }

        public async Task Execute()
        {
            var body = new DeleteBundleRequest(bundleId);

            var httpParameters = new HttpClientParameters(
                SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteBundledItemFullURL(),
                body
            );

            await GeneralAsyncLoad(httpParameters, callback);
        }

        public void callback(OrderResponse response)
        {
            // Both conversions use helpers from the ChangeOrderServiceAgent base; with a null
            // action, neither conversion runs.
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }
    }
}
