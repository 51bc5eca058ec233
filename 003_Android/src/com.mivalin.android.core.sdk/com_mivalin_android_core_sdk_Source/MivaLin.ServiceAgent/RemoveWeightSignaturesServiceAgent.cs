/*
 * Asks the server to delete weight-signature samples for an item and returns the item's resulting
 * signature. Initialize keeps the samples, sampler, item id, barcode, optional store id and
 * handler. Execute converts the samples and splits the barcode into its data and type for a
 * DeleteItemWeightSignatureRequest. callback then converts the response with a converter built
 * from that same barcode's type.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using com.mivalin.devices.api;

namespace MivaLin.ServiceAgent
{
    public class RemoveWeightSignaturesServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureSamplesResponse>,
                                                      IRemoveWeightSignaturesServiceAgent
    {
        private List<Sample> samples;
        private long         samplerId;
        private string       itemId;
        /// <summary>
        /// The barcode is read in Execute and again in callback, so it must stay set until the
        /// response has been handled.
        /// </summary>
        private SmartBarcode barcode;
        /// <summary>
        /// Nullable and passed through as is, so the request may carry no store.
        /// </summary>
        private long?        storeId;

        private Action<SampleItemWeightSignature> callbackAction;
        private string                            url;

        public void Initialize(List<Sample> samples, 
                               long         samplerId,
                               string       itemId,
                               SmartBarcode barcode,
                               long?        storeId,                                           
            Action<SampleItemWeightSignature> callbackAction)
        {
            this.samples        = samples;
            this.samplerId      = samplerId;
            this.itemId         = itemId;
            this.barcode        = barcode;
            this.storeId        = storeId;
            this.callbackAction = callbackAction;

            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteItemWeightSignaturesFullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // The Sample list goes through SamplesConverter first, so the request holds the
            // converted samples, not the caller's objects.
            object obj = new DeleteItemWeightSignatureRequest(new SamplesConverter().Convert(samples),
                                                            samplerId,
                                                            itemId,
                                                            barcode.Data,
                                                            barcode.BarcodeType,
                                                            storeId);
            
            HttpClientParameters parameters = new HttpClientParameters(url, obj);
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(ItemWeightSignatureSamplesResponse response)
        {
            var sampleItemWeightSignatureContract = response.itemWeightSignatureSampleType;
            // The converter is constructed with the barcode type the request was sent with, and it
            // converts the response contract with that type.
            callbackAction?.Invoke(new SampleItemWeightSignatureConverter(barcode.BarcodeType).Convert(sampleItemWeightSignatureContract));
        }       
    }

}
