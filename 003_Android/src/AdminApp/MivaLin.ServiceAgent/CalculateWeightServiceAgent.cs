/*
 * Posts an order-weight request to the calculate-weight URL and hands the resulting OrderResponse
 * to the caller's callback. Initialize must run before Execute, because Execute reads the URL and
 * the callback that Initialize stores.
 */
namespace MivaLin.ServiceAgent
{
    using System;
    using System.Threading.Tasks;
    using MivaLin.ServiceAgent;
    using Newtonsoft.Json;
    using Shared;

    public class CalculateWeightServiceAgent : SmartResponseServiceAgentBase<OrderResponse>, ICalculateWeightServiceAgent
    {
        Action<OrderResponse> callbackAction;
        string url;

        public void Initialize(Action<OrderResponse> callbackAction)
        {
            this.callbackAction = callbackAction;
            this.url = Shared.SmartResolver.GetInstance<IServiceUrlProvider>().GetCalculateWeightFullUrl();
        }

        public async Task Execute()
        {
            // The body is a fresh OrderWeightRequst with nothing set here, so it carries only what
            // BaseOrderRequest itself provides.
            var bodyContent = new OrderWeightRequst();
            var requestParameters = new HttpClientParameters(this.url, bodyContent);
            await GeneralAsyncLoad(requestParameters, 
                                    callback: response =>
                                    {
                                        this.callbackAction?.Invoke(response);
                                    });
        }
    }

    public class OrderWeightRequst : BaseOrderRequest
    {
    }
}
