/*
 * Looks up the weight signature headers for a scanned barcode. It is generic over the response and
 * header contract types and has virtual members that derived agents may override. Initialize
 * stores the inputs, resolves the URL and a header converter, and primes that converter with the
 * barcode type. Execute posts an ItemWeightSignatureRequest, and successCallback tidies and
 * converts the headers. ReportWarning turns a linked-items warning into an exception that carries
 * the converted linked items.
 */
using System;
using System.Collections.Generic;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using com.mivalin.devices.api;

namespace MivaLin.ServiceAgent
{
  public class ItemWeightSignatureServiceAgent<TResponse, THeader> : SmartResponseServiceAgentBase<TResponse>, IItemWeightSignatureServiceAgent
    where TResponse : ItemWeightSignatureResponseBase<THeader>
    where THeader : ItemWeightSignatureHeaderContract
  {
    protected SmartBarcode barcode;
    protected BarcodeEntryAction? entryMethod;
    protected long? storeId;
    protected Action<List<ItemWeightSignatureHeader>> callbackAction;
    LinkedItemConverter linkedItemConverter;
    protected IItemWeightSignatureHeaderConverter itemWeightSignatureHeaderConverter;
    string url;

    public virtual void Initialize(
      SmartBarcode barcode,
      long? storeId,
      Action<List<ItemWeightSignatureHeader>> callbackAction, 
      BarcodeEntryAction? entryMethod)
    {
      this.barcode = barcode;
      this.entryMethod = entryMethod;
      this.storeId = storeId;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetItemWeightSignatureFullUrl();
      linkedItemConverter = new LinkedItemConverter();
      itemWeightSignatureHeaderConverter = SmartResolver.GetInstance<IItemWeightSignatureHeaderConverter>();
      // The converter is told the barcode type before any Convert call, so barcode must already be
      // non-null when Initialize runs.
      itemWeightSignatureHeaderConverter.initialize(barcode.BarcodeType);
    }

    public async System.Threading.Tasks.Task Execute()
    {
      string entryMethodString = null;
      // A null entry action is sent as null; otherwise the enum member's name, as given by
      // ToString, is sent.
      if(entryMethod != null)
      {
        entryMethodString = entryMethod.ToString();
      }

      var requestModel = new ItemWeightSignatureRequest(barcode.Data, barcode.BarcodeType, storeId, entryMethodString);

      HttpClientParameters parameters = new HttpClientParameters(url, requestModel);

      await GeneralAsyncLoad<TResponse>(parameters, successCallback);
    }

    protected virtual void successCallback(TResponse response)
    {
      var headers = response.itemWeightSignatureTypes;
      var headersContract = new List<ItemWeightSignatureHeaderContract>();
      foreach(var header in headers)
      {
        // Descriptions are trimmed in place on the response objects. Each header is then added to
        // a list typed as the base contract, which is the type the converter accepts.
        header.description = header.description?.Trim();
        headersContract.Add(header);
      }
      callbackAction?.Invoke(itemWeightSignatureHeaderConverter.Convert(headersContract));
    }

    protected override bool ReportWarning(SmartWarning smartWarning, Action<TResponse> successCallback, TResponse response)
    {
      // Both conditions must hold: a linked-items warning whose list is missing or empty falls
      // through to the base handling instead of throwing.
      if(smartWarning.code == (int)SmartWarningCode.WarningCodeLinkedItemsDetected
        && response.linkedItems != null
        && response.linkedItems.Count > 0
        )
      {
        throw new LinkedItemSmartWarning(
          smartWarning,
          linkedItemConverter.Convert(response.linkedItems));
      }

      return base.ReportWarning(smartWarning, successCallback, response);
    }
  }
}
