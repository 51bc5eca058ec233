/*
 * Loads a user's store activities from one of two endpoints. Initialize picks the URL from the
 * isV4 flag and keeps the user id and handler. Execute posts a StoreActivityRequest, and callback
 * converts the contract list into StoreActivity models for the handler.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.ServiceAgent
{
    public class GetStoreActivetiesServiceAgent : SmartResponseServiceAgentBase<StoreActivityResponse>,
                                                  IGetStoreActivetiesServiceAgent
    {
        private long                          userId;
        private Action<List<StoreActivity>> callbackAction;
        private bool                          isV4;
        private string                        url;

        public void Initialize(long userId, bool isV4, Action<List<StoreActivity>> callbackAction)
        {
            this.isV4 = isV4;
            this.userId = userId;
            this.callbackAction = callbackAction;
            // true selects GetStoresForUserFullURL and false selects the V2 URL. Both are sent the
            // same StoreActivityRequest and both are parsed as a StoreActivityResponse.
            if(isV4){
                url = SmartResolver.GetInstance < IServiceUrlProvider >().GetStoresForUserFullURL();
            } else {
                url = SmartResolver.GetInstance < IServiceUrlProvider >().GetStoresForUserV2FullURL();
            }
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            var request = new StoreActivityRequest(userId);
            HttpClientParameters parameters = new HttpClientParameters(url, request );
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(StoreActivityResponse response)
        {
            List < StoreActivityContract > list = response.storeActivities;
            // A new StoreActivityConverter maps the whole contract list in one call before the
            // handler sees it.
            callbackAction?.Invoke(new StoreActivityConverter().Convert(list));
        }       
    }
}
