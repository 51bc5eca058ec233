/*
 * Requests the item weight signatures for an operator and an optional store from the
 * historical-signatures URL, and passes them to the caller as converted headers. Initialize stores
 * the arguments and resolves the URL and header converter once, so it must precede Execute.
 * Execute posts an ItemWeightSignatureRequest, and on success the response's contract list is
 * converted and handed to the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using com.mivalin.Sampling.core.Contract;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
    public class HistoricalWeightSignaturesServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureResponse>, IHistoricalWeightSignaturesServiceAgent
    {
        long operatorId;
        long? storeId;
        Action<List<ItemWeightSignatureHeader>> callback;

        string url;

        IItemWeightSignatureHeaderConverter itemWeightSignatureHeaderConverter;
        public void Initialize(long operatorId, long? storeId, Action<List<ItemWeightSignatureHeader>> callback)
        {
            this.operatorId = operatorId;
            this.storeId = storeId;
            this.callback = callback;

            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetHistoricalWeightSignaturesFullUrl();

            itemWeightSignatureHeaderConverter = SmartResolver.GetInstance<IItemWeightSignatureHeaderConverter>();
            // The converter is set up with BarcodeType.NONE before any conversion runs.
            itemWeightSignatureHeaderConverter.initialize(com.mivalin.devices.api.BarcodeType.NONE);
        }

        public new async Task Execute()
        {
            var request = new ItemWeightSignatureRequest(operatorId, storeId);

            var param = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(param, successCallback);
        }

        /// <summary>
        /// The converter is always called, even when the callback is null; only the callback
        /// invocation is null-guarded.
        /// </summary>
        void successCallback(ItemWeightSignatureResponse response)
        {
            List<ItemWeightSignatureHeaderContract> weightSignatureTypes = response.itemWeightSignatureTypes;

            callback?.Invoke(itemWeightSignatureHeaderConverter.Convert(weightSignatureTypes));
        }
    }
}
