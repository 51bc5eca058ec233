/*
 * Adds a department item with a given price to an order on the server. Initialize stores the
 * order, department, price, entry method, user and optional barcode, and it resolves the endpoint
 * URL. Execute then posts a DepartmentItemRequest through the inherited GeneralAsyncLoad. On
 * success, callback turns the response into an order and shopper with the inherited converters and
 * passes both to the stored callback. Initialize must run before Execute.
 */
using System;
using System.Text;
using System.Threading.Tasks;

using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Model;

using com.mivalin.devices.api;

namespace MivaLin.ServiceAgent
{
  public class AddDepartmentItemServiceAgent : ChangeOrderServiceAgent, IAddDepartmentItemServiceAgent
  {
    long orderId;
    long departmentId;
    double price;
    BarcodeEntryMethod entryMethod;
    SmartBarcode smartBarcode;
    long? userId;
    string url;

    public void Initialize(
      long orderId,
      long departmentId,
      double price,
      BarcodeEntryMethod entryMethod,
      long? userId,
      Action<SmartOrder, Shopper> callbackAction,
      SmartBarcode smartBarcode = null)
    {
      this.orderId = orderId;
      this.departmentId = departmentId;
      this.price = price;
      this.entryMethod = entryMethod;
      this.smartBarcode = smartBarcode;
      this.userId = userId;
      this.callbackAction = callbackAction;

      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAddDepartmentToOrderFullUrl();
    }

    public async Task Execute()
    {
      var deptItemRequest =
        new DepartmentItemRequest(
          orderId,
          departmentId,
          new BarcodeTypeConverter().Convert(smartBarcode?.BarcodeType ?? BarcodeType.Code128),
          price,
          new BarcodeEntryMethodConverter().Convert(entryMethod),
          userId,
          smartBarcode?.Data);

      HttpClientParameters parameters = new HttpClientParameters(url, deptItemRequest);

      await GeneralAsyncLoad<OrderResponse>(parameters, callback);
    }

    void callback(OrderResponse response)
    {
      callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
    }
  }
}
