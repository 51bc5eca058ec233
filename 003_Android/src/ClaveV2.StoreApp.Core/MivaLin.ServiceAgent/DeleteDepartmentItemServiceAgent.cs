/*
 * Removes a department item from an order. Initialize copies the item id, the total sale price and
 * the scanned barcode out of the ScannedItem, then resolves the URL. Execute posts a
 * DepartmentItemRequest built with the item id where the add flow uses a department id. The
 * callback passes the converted order and shopper on.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
  public class DeleteDepartmentItemServiceAgent : ChangeOrderServiceAgent, IDeleteDepartmentItemServiceAgent
  {
    long orderId;
    string itemId;
    double price;
    SmartBarcode barcode;
    BarcodeEntryMethod barcodeEntryMethod;
    string url;

    public void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, Action<SmartOrder, Shopper> callbackAction)
    {
      this.orderId = orderId;
      // scannedItem, its salePrice and its scannedBarcode must be non-null, because they are
      // dereferenced directly here and again in Execute.
      itemId = scannedItem.itemId;
      price = scannedItem.salePrice.totalPrice;
      barcode = scannedItem.scannedBarcode;
      barcodeEntryMethod = entryMethod;
      this.callbackAction = callbackAction;

      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDeleteDepartmentToOrderFullUrl();
    }

    public async Task Execute()
    {
      BarcodeEntryMethodContract barcodeEntryMethodContract = new BarcodeEntryMethodConverter().Convert(barcodeEntryMethod);
      var deptItemRequest =
        new DepartmentItemRequest(
          orderId,
          itemId,
          new BarcodeTypeConverter().Convert(barcode.BarcodeType),
          price,
          barcodeEntryMethodContract,
          barcode.Data);

      HttpClientParameters parameters = new HttpClientParameters(url, deptItemRequest);

      await GeneralAsyncLoad<OrderResponse>(parameters, callback);
    }

    void callback(OrderResponse response)
    {
      callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
    }
  }
}
