/*
 * Fetches the list of all stores. initialize records the success handler and resolves the URL,
 * Execute issues the request, and callback converts the returned StoreContract list into Store
 * models. Unlike the agents built on SmartResponseServiceAgentBase, this one derives from
 * ServiceAgentBase and uses the raw list as its response type.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Newtonsoft.Json;

namespace MivaLin.ServiceAgent
{
    public class GetAllStoresServiceAgent : ServiceAgentBase <List <StoreContract>>, IGetAllStoresServiceAgent
    {
        private Action < List < Store > > successCallback;
        private string                    url;

        /// <inheritdoc />
        public void initialize(Action < List < Store > > successCallback)
        {
            this.successCallback  = successCallback;
            url = SmartResolver.GetInstance < IServiceUrlProvider>().GetAllStoresFullURL();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // No body object is given, so HttpClientParameters infers GET.
            var parameters = new HttpClientParameters(url);
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(List<StoreContract> storeContracts)
        {
            var storeList = new StoreConverter().Convert(storeContracts);
            successCallback?.Invoke(storeList);
        }
    }
}
