/*
 * Fetches a sampled item's weight signature for a chosen sampler. Initialize stores the sampler,
 * barcode, item and store ids and the callback, and it resolves the URL. Execute posts an
 * ItemWeightSignatureRequest built from those values. The callback trims the returned description
 * and converts the contract into a SampleItemWeightSignature.
 */
using System;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
  public class SelectedWeightSignatureServiceAgent : SmartResponseServiceAgentBase<ItemWeightSignatureSamplesResponse>, ISelectedWeightSignatureServiceAgent
  {
    long samplerId;
    SmartBarcode barcode;
    string itemId;
    long? storeId;
    Action<SampleItemWeightSignature> callbackAction;
    string url;

    public void Initialize(long samplerId, SmartBarcode barcode, string itemId, long? storeId, Action<SampleItemWeightSignature> callbackAction)
    {
      this.samplerId = samplerId;
      this.barcode = barcode;
      this.itemId = itemId;
      this.storeId = storeId;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetItemForSampleFullURL();
    }

    public async System.Threading.Tasks.Task Execute()
    {
      // Unlike the weight-adding agent, there is no Code128 fallback, so barcode must be non-null
      // here and in callback.
      var itemWeightSignatureRequest = new ItemWeightSignatureRequest(
        samplerId, 
        itemId, 
        barcode.Data, 
        barcode.BarcodeType, 
        storeId);
      HttpClientParameters parameters = new HttpClientParameters(url, itemWeightSignatureRequest);
      await GeneralAsyncLoad<ItemWeightSignatureSamplesResponse>(parameters, callback);
    }

    void callback(ItemWeightSignatureSamplesResponse response)
    {
      var sampleItemWeightSignatureContract = response.itemWeightSignatureSampleType;
      // The trim changes the response contract in place before conversion, so the converter
      // receives the trimmed description.
      sampleItemWeightSignatureContract.description = sampleItemWeightSignatureContract.description?.Trim();
      var converter = new SampleItemWeightSignatureConverter(barcode.BarcodeType);
      callbackAction?.Invoke(converter.Convert(sampleItemWeightSignatureContract));
    }
  }
}
