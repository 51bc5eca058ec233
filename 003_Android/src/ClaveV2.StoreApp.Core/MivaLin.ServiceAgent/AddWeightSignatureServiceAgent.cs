/*
 * Records a weight reading for a sampled item on the server. Initialize keeps the weight, sampler,
 * item, optional barcode and store, and it resolves the endpoint URL. Execute posts an
 * AddItemWeightSignatureRequest. On success, callback converts the returned sample contract into a
 * SampleItemWeightSignature for the stored callback.
 */
using System;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
  public class AddWeightSignatureServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureSamplesResponse>, IAddWeightSignatureServiceAgent
  {
    long samplerId;
    SmartBarcode barcode;
    string itemId;
    double weight;
    long? storeId;
    Action<SampleItemWeightSignature> callbackAction;
    string url;

    public void Initialize(double weight, long samplerId, 
      string itemId, SmartBarcode barcode, long? storeId, 
      Action<SampleItemWeightSignature> callbackAction
      )
    {
      this.samplerId = samplerId;
      this.barcode = barcode;
      this.itemId = itemId;
      this.weight = weight;
      this.storeId = storeId;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAddWeightSignatureFullUrl();
    }

    public async System.Threading.Tasks.Task Execute()
    {
      var addItemWeightSignatureRequest = new AddItemWeightSignatureRequest(
          weight,
          samplerId,
          itemId,
          barcode?.Data,
          barcode?.BarcodeType ?? BarcodeType.Code128, 
          storeId);
      HttpClientParameters parameters = new HttpClientParameters(url, addItemWeightSignatureRequest);
      await GeneralAsyncLoad<ItemWeightSignatureSamplesResponse>(parameters, callback);
    }

    void callback(ItemWeightSignatureSamplesResponse response)
    {
      var sampleItemWeightSignatureContract = response.itemWeightSignatureSampleType;
      // This uses the same Code128 default as the request, so a missing barcode yields the same
      // type when sending and when converting the answer.
      var converter = new SampleItemWeightSignatureConverter(barcode?.BarcodeType ?? BarcodeType.Code128);
      callbackAction?.Invoke(converter.Convert(sampleItemWeightSignatureContract));
    }
  }
}
