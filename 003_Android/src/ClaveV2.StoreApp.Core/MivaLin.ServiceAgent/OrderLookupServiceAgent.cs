/*
 * Loads one order and its shopper by order id and/or device id. Initialize stores both nullable
 * ids and the callback and resolves the URL. Execute passes both ids unchanged into an
 * OrderLookupRequest, with no precedence applied here. The callback hands the converted order and
 * shopper on.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class OrderLookupServiceAgent : ChangeOrderServiceAgent, IOrderLookupServiceAgent
  {
    long? orderId;
    long? deviceId;
    string url;

    public void Initialize(long? orderId, long? deviceId, Action<SmartOrder, Shopper> callbackAction)
    {
      this.orderId = orderId;
      this.deviceId = deviceId;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderLookupFullUrl();
    }

    public async Task Execute()
    {
      var orderRequest = new OrderLookupRequest(deviceId, orderId);
      HttpClientParameters parameters = new HttpClientParameters(url, orderRequest);
      await GeneralAsyncLoad<OrderResponse>(parameters, callback);
    }

    void callback(OrderResponse response)
    {
      var smartOrder = convertSmartOrder(response);
      var shopper = convertShopper(response);
      callbackAction?.Invoke(smartOrder, shopper);
    }
  }
}
