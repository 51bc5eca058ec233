/*
 * Fetches order headers either by a single order id or by store and cart barcode. Each Initialize
 * overload stores its own criteria and shares initialize for the callback and URL. Execute fills
 * an OrderLookupRequest from whichever criteria are set, and Callback converts the returned
 * headers into a List<OrderHeaderType>.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class OrderListServiceAgent : SmartResponseServiceAgentBase<OrderHeaderResponse>, IOrderListServiceAgent
  {
    long? storeId;
    string cartBarcode;
    long? orderId;
    string url;
    Action<List<OrderHeaderType>> callbackAction;

    public void Initialize(long? storeId, string cartBarcode, Action<List<OrderHeaderType>> callbackAction)
    {
      this.storeId = storeId;
      this.cartBarcode = cartBarcode;
      initialize(callbackAction);
    }

    public void Initialize(long orderId, Action<List<OrderHeaderType>> callbackAction)
    {
      this.orderId = orderId;
      initialize(callbackAction);
    }

    void initialize(Action<List<OrderHeaderType>> callbackAction)
    {
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderHeaderFullUrl();
    }

    public async Task Execute()
    {
      OrderLookupRequest orderRequest = new OrderLookupRequest();
      // An order id takes precedence: when it is set, store and cart are ignored. Fields are not
      // cleared between Initialize calls, so an id set earlier on the same instance still wins.
      if (orderId != null)
      {
        orderRequest.orderId = orderId.Value;
      }
      else
      {
        if (storeId.HasValue)
        {
          orderRequest.storeId = storeId.Value;
        }
        // An empty cart barcode is treated like none. For example, storeId 7 with cartBarcode ""
        // sends only the store id.
        if (!string.IsNullOrEmpty(cartBarcode))
        {
          orderRequest.cartBarcode = cartBarcode;
        }
      }

      HttpClientParameters parameters = new HttpClientParameters(url, orderRequest);
      await GeneralAsyncLoad<OrderHeaderResponse>(parameters, Callback);
    }

    void Callback(OrderHeaderResponse response)
    {
      var orders = new OrderHeaderTypeConverter().Convert(response.orders);
      callbackAction?.Invoke(orders);
    }
  }
}
