/*
 * Scans a cart barcode against an order with a given ScanCartAction. Initialize stores the
 * barcode, action and callback and resolves the URL. Execute posts a ScanCartRequest carrying the
 * barcode text and the action, and callback passes the converted order and shopper on.
 */
using System;

using com.mivalin.devices.api;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class ScanCartServiceAgent : ChangeOrderServiceAgent, IScanCartServiceAgent
  {
    SmartBarcode barcode;
    ScanCartAction action;
    string url;

    public void Initialize(SmartBarcode barcode, ScanCartAction action, Action<SmartOrder, Shopper> callbackAction)
    {
      this.barcode = barcode;
      this.action = action;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetScanCartFullURL();
    }

    public async System.Threading.Tasks.Task Execute()
    {
      var scanCartRequest = new ScanCartRequest(barcode.Data, action);
      HttpClientParameters parameters = new HttpClientParameters(url, scanCartRequest);
      await GeneralAsyncLoad<OrderResponse>(parameters, callback);
    }

    void callback(OrderResponse response)
    {
      callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
    }

    // ScanCart is not smart warning resolvable
    protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback, OrderResponse response)
    {
      // Only the order version verification code is raised as an OrderSmartWarning, carrying the
      // converted order and shopper; every other warning goes to the base handling.
      if(smartWarning.code == (int) SmartWarningCode.WarningOrderVersionVerification)
      {
        throw new OrderSmartWarning(
          smartWarning,
          convertSmartOrder(response),
          convertShopper(response));
      }

      return base.ReportWarning(smartWarning, successCallback, response);
    }
  }
}
