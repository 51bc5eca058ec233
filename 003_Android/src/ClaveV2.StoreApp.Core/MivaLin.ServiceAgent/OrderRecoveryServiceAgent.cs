/*
 * Recovers an order for a device. Initialize stores the order and device ids and the callback and
 * resolves the recovery URL, and Execute posts an OrderRecoveryRequest. The callback converts the
 * order, including its item errors, and the shopper before invoking the stored callback. The class
 * keeps its own callbackAction because it derives straight from SmartResponseServiceAgentBase.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class OrderRecoveryServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IOrderRecoveryServiceAgent
  {
    long orderId;
    long deviceId;
    Action<SmartOrder, Shopper> callbackAction;
    string url;

    public void Initialize(long orderId, long deviceId, Action<SmartOrder, Shopper> callbackAction)
    {
      this.orderId = orderId;
      this.deviceId = deviceId;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderRecoveryFullURL();
    }

    public async Task Execute()
    {
      var orderRequest = new OrderRecoveryRequest(orderId, deviceId);
      HttpClientParameters parameters = new HttpClientParameters(url, orderRequest);
      await GeneralAsyncLoad<OrderResponse>(parameters, callback);
    }

    void callback(OrderResponse response)
    {
      var smartOrder = new SmartOrderConverter().Convert(response.order, response.itemErrors);
      // A response without an order passes null to ShopperConverter.
      var shopper = new ShopperConverter().Convert(response.order?.shopper);
      callbackAction?.Invoke(smartOrder, shopper);
    }
  }
}
