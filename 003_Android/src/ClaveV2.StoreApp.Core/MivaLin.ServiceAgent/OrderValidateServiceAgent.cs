/*
 * Validates an order against a wave barcode and cart number, optionally as a re-validation.
 * Initialize stores the inputs and callback and resolves the endpoint. Execute posts an
 * OrderValidateRequest, and successCallback passes the converted order and shopper on. The class
 * overrides the timeout with a configured value, and it raises four warning codes as
 * OrderSmartWarning so callers get the order and shopper along with the warning.
 */
using System;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class OrderValidateServiceAgent : ChangeOrderServiceAgent, IOrderValidateServiceAgent
  {
    long orderId;
    string waveBarcode;
    int cartNumber;
    bool reValidate;

    protected string url;

    /// <summary>
    /// Every read recomputes the value from configuration, and values assigned to the property are
    /// discarded.
    /// </summary>
    protected override int SecondsForTimeOut
    {
      get { return getSecondsForTimeout(); }
      set { }
    }

    int getSecondsForTimeout()
    {
      int seconds = applicationLifecycleManager.GetAppConfiguration().userFlowConfiguration.validationTimeoutSec;
      // A zero or negative setting falls back to 15 seconds. For example, a configured 30 gives
      // 30, and a configured 0 gives 15.
      return seconds > 0 ? seconds : 15;

    }

    public virtual void Initialize(
      long orderId,
      string waveBarcode,
      int cartNumber,
      bool reValidate,
      Action<SmartOrder, Shopper> callbackAction)
    {
      this.orderId = orderId;
      this.waveBarcode = waveBarcode;
      this.cartNumber = cartNumber;
      this.reValidate = reValidate;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOrderValidateEndpoint();
    }

    public async System.Threading.Tasks.Task Execute()
    {
      var orderRequest = new OrderValidateRequest(orderId, waveBarcode, cartNumber, reValidate);
      HttpClientParameters parameters = new HttpClientParameters(url, orderRequest);
      await GeneralAsyncLoad<OrderResponse>(parameters, successCallback);
    }

    void successCallback(OrderResponse response)
    {
      callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
    }

    protected override bool ReportWarning(SmartWarning smartWarning, Action<OrderResponse> successCallback, OrderResponse response)
    {
      if (  smartWarning.code == (int)SmartWarningCode.WarningCodeRouteValidationFailedForThisOrder
         || smartWarning.code == (int)SmartWarningCode.WarningCodeOrderIsFromAPreviousWave
         || smartWarning.code == (int)SmartWarningCode.ShopperNotPairedWithOrder
         || smartWarning.code == (int)SmartWarningCode.WarningConfirmDeviceAlreadyConnectedToOrder)
      {
        // The converted order and shopper travel inside the exception; all other warning codes go
        // to the base handling.
        throw new OrderSmartWarning(
          smartWarning,
          convertSmartOrder(response),
          convertShopper(response));
      }

      return base.ReportWarning(smartWarning, successCallback, response);
    }
  }
}
