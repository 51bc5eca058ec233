/*
 * Asks the server to approve an intervention on an order on behalf of a given approver. Initialize
 * stores the ids and callback and resolves the URL, and Execute posts the request. On success,
 * callback builds the order, including the response's item errors, and the shopper with its own
 * converters. The class derives straight from SmartResponseServiceAgentBase and keeps its own
 * callbackAction field.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
  public class ApproveInterventionServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, IApproveInterventionServiceAgent
  {
    long orderId;
    long interventionId;
    string approverId;
    Action<SmartOrder, Shopper> callbackAction;
    string url;

    public void Initialize(long orderId, long interventionId, string approverId, Action<SmartOrder, Shopper> callbackAction)
    {
      this.orderId = orderId;
      this.interventionId = interventionId;
      this.approverId = approverId;
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetApproveInterventionFullURL();
    }

    public async Task Execute()
    {
      var approveInterventionRequest = new ApproveInterventionRequest(orderId, interventionId, approverId);
      HttpClientParameters parameters = new HttpClientParameters(url, approveInterventionRequest);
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
