/*
 * Requests the packages a store owns. Initialize keeps the store id and handler and resolves the
 * URL. Execute posts a GetOwnedPackagesRequest for that store, and successCallback forwards the
 * response's packages list to the handler.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class GetOwnedPackagesServiceAgent : ServiceAgentBase<PackageResponse>, IGetOwnedPackagesServiceAgent
    {
        private long                    storeId;
        /// <summary>
        /// Holds the caller's handler despite the name; the private method that receives the
        /// response is successCallback.
        /// </summary>
        private Action<List<ScannedItem>>  callback;
        private string                  url;

        public void Initialize(long storeId, 
                               Action<List < ScannedItem >> callback)
        {
            this.storeId        = storeId;
            this.callback       = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOwnedPackagesUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            GetOwnedPackagesRequest request = new GetOwnedPackagesRequest(storeId);

            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(PackageResponse response)
        {
            // The list is handed over as received, with no converter step, so the handler gets the
            // response's own ScannedItem list.
            callback?.Invoke(response.packages);
        }       
    }

}
