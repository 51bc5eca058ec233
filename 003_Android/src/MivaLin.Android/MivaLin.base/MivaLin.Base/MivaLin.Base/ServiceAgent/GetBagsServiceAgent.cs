/*
 * Fetches the bag list for one store. Initialize stores the callback and store id and resolves the
 * endpoint URL, and Execute sends the store id through GeneralAsyncLoad. The returned contracts
 * are converted to ScannedItem objects before they reach the caller, so Initialize must run before
 * Execute.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class GetBagsServiceAgent : ServiceAgentBase<List<ScannedItemContract>>, IGetBagsServiceAgent, IServiceAgentBase
    {
        private Action<List<ScannedItem>> successCallback;
        private long storeId;
        private string url;
        public void Initialize(Action<List<ScannedItem>> successCallback, long storeId)
        {
            this.successCallback = successCallback;
            this.storeId = storeId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetBagsFullUrl();
        }
        public async Task Execute()
        {
            HttpClientParameters parameters = new HttpClientParameters(url, storeId);
            await GeneralAsyncLoad(parameters, callback);
        }
        private void callback(List<ScannedItemContract> bags)
        {
            // Conversion runs on every response; the null-conditional only skips the final call
            // when no callback was given.
            List<ScannedItem> bagsConverted = new ScannedItemsConverter().Convert(bags, null);
            successCallback?.Invoke(bagsConverted);
        }
    }
}
