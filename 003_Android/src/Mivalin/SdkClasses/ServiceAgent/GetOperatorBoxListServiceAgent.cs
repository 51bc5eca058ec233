/*
 * Retrieves the boxes of a store as SmartScaleContract entries and converts them to SmartBox
 * objects. Initialize stores the store id and callback and resolves the URL. Execute sends the
 * store id through GeneralAsyncLoad, and callback converts the list before passing it on, skipping
 * the call when no callback was given.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
namespace MivaLin.ServiceAgent
{
    public class GetOperatorBoxListServiceAgent : ServiceAgentBase<List<SmartScaleContract>>, IGetOperatorBoxListServiceAgent, IServiceAgentBase
    {
        private Action<List<SmartBox>> successCallback;
        private long storeId;
        private string url;
        public void Initialize(long storeId, Action<List<SmartBox>> callback)
        {
            successCallback = callback;
            this.storeId = storeId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetBoxListByStoreFullURL();
        }
        public async Task Execute()
        {
            HttpClientParameters parameters = new HttpClientParameters(url, storeId);
            await GeneralAsyncLoad(parameters, callback);
        }
        private void callback(List<SmartScaleContract> scaleContracts)
        {
            SmartScaleConverter converter = new SmartScaleConverter();
            successCallback?.Invoke(converter.Convert(scaleContracts));
        }
    }
}
