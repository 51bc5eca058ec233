/*
 * Sends the app's order, shopper and device to the server and returns the server's version of the
 * order. Initialize stores the three objects and the callback and resolves the sync URL. Execute
 * builds the request from them with OrderSyncRequestBuilder at send time rather than in
 * Initialize. The callback passes the converted order and shopper on.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class OrderSyncServiceAgent : ChangeOrderServiceAgent, IOrderSyncServiceAgent
  {
    SmartOrder smartOrder;
    Shopper shopper;
    Device device;
    string url;

    public void Initialize(SmartOrder smartOrder, Shopper shopper, Device device, Action<SmartOrder, Shopper> callbackAction)
    {
      this.smartOrder = smartOrder;
      this.shopper = shopper;
      this.device = device;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetSyncOrderFullUrl();
    }

    public async Task Execute()
    {
      var orderSyncRequest = new Shared.MivaLin.Contracts.Requests.OrderSync.OrderSyncRequestBuilder().build(smartOrder, shopper, device);

      HttpClientParameters parameters = new HttpClientParameters(url, orderSyncRequest);

      await GeneralAsyncLoad<OrderResponse>(parameters, calback);
    }

    void calback(OrderResponse response)
    {
      callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
    }
  }
}
