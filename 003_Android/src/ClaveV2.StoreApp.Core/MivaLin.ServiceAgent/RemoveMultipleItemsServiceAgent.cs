/*
 * Removes items from an order, with a removeAll flag. Initialize converts the barcode parameters
 * into RemoveItemRequest entries at once and resolves the URL, so the conversion happens before
 * Execute. Execute posts a RemoveMultipleItemsRequest with the order id, the entries and the flag.
 * The callback hands the converted order and shopper to the stored callback.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;

namespace MivaLin.ServiceAgent
{
  public class RemoveMultipleItemsServiceAgent : ChangeOrderServiceAgent, IRemoveMultipleItemsServiceAgent
  {
    long orderId;
    List<RemoveItemRequest> itemRequests;
    bool removeAll;
    string url;

    public void Initialize(long orderId, List<Shared.MivaLin.Model.BarcodeParameters> barcodeParameters, bool removeAll, Action<SmartOrder, Shopper> callbackAction)
    {
      this.orderId = orderId;
      itemRequests = new RemoveItemRequestConverter().Convert(barcodeParameters);
      this.removeAll = removeAll;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteItemsFullUrl();
    }

    public async Task Execute()
    {
      var requestModel = new RemoveMultipleItemsRequest(orderId, itemRequests, removeAll);

      HttpClientParameters parameters = new HttpClientParameters(url, requestModel);

      await GeneralAsyncLoad<OrderResponse>(parameters, callback);
    }

    void callback(OrderResponse response)
    {
      callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
    }
  }
}
