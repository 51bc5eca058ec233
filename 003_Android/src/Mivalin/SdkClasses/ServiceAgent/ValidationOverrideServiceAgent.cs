/*
 * Overrides order validation on behalf of an operator, sending the order id, the operator user id
 * and a reason in an OrderPushRequest. It builds on
 * Shared.ServiceAgent.ChangeOrderServiceAgentBase, whose converters turn the
 * OverrideValidationResponse into an order and a shopper for the callback. Warnings with code 215
 * are raised as exceptions instead of going through the base warning handling.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class ValidationOverrideServiceAgent : Shared.ServiceAgent.ChangeOrderServiceAgentBase<OverrideValidationResponse>, IValidationOverrideOrderServiceAgent, IServiceAgentBase
    {
        private string url;
        private long orderId;
        private long operatorUserId;
        private ReasonType reason;
        public void Initialize(long orderId, long operatorUserId, ReasonType reason, Action<SmartOrder, Shopper> callback)
        {
            this.orderId = orderId;
            this.operatorUserId = operatorUserId;
            this.reason = reason;
            callbackAction = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOverrideValidationFullURL();
        }
        public async Task Execute()
        {
            OrderPushRequest request = new OrderPushRequest(orderId, operatorUserId, reason);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(httpClientParameters, Callback);
        }
        public void Callback(OverrideValidationResponse response)
        {
            callbackAction?.Invoke(convertSmartOrder(response), convertShopper(response));
        }
        protected override bool ReportWarning(SmartWarning smartWarning, Action<OverrideValidationResponse> successCallback, OverrideValidationResponse response)
        {
            // Code 215 throws PushOrderSmartWarning carrying the converted response.reasons, so
            // the caller receives the reasons as an exception instead of a warning report; every
            // other code falls through to the base implementation.
            if (smartWarning.code == 215)
            {
                throw new PushOrderSmartWarning(smartWarning, new ReasonTypeConverter().Convert(response.reasons));
            }
            return base.ReportWarning(smartWarning, successCallback, response);
        }
    }
}
