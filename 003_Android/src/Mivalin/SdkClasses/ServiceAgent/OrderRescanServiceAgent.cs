/*
 * Asks the admin rescan endpoint to rescan an order by id. initialize keeps the id and callback
 * and resolves the URL, and Execute wraps the id in a BaseOrderRequest and sends it.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Requests;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class OrderRescanServiceAgent : ServiceAgentBase<BaseResponse>, IOrderRescanServiceAgent, IServiceAgentBase
    {
        private long orderId;
        private Action callback;
        private string url;
        public void initialize(long orderId, Action callback)
        {
            this.orderId = orderId;
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminOrderRescanFullUrl();
        }
        public async Task Execute()
        {
            Shared.BaseOrderRequest request = new Shared.BaseOrderRequest(orderId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(httpClientParameters, successCallback);
        }
        /// <summary>
        /// The BaseResponse is not inspected; the parameterless callback only reports that a
        /// response reached this method, and it is skipped when null.
        /// </summary>
        private void successCallback(BaseResponse response)
        {
            callback?.Invoke();
        }
    }
}
