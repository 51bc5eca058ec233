/*
 * Checks a barcode against the manager approval endpoint. initialize keeps the barcode and
 * callback, and Execute wraps the barcode in a ManagerApprovalRequest, resolves the URL on each
 * call and sends the request.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class ManagerApprovalCheckServiceAgent : SmartResponseServiceAgentBase<BaseResponse>, IManagerApprovalCheckServiceAgent, IServiceAgentBase
    {
        private string barcode;
        private Action successCallback;
        public void initialize(string barcode, Action callback)
        {
            this.barcode = barcode;
            successCallback = callback;
        }
        public async Task Execute()
        {
            Shared.MivaLin.Contracts.Requests.ManagerApprovalRequest request = new Shared.MivaLin.Contracts.Requests.ManagerApprovalRequest(barcode);
            HttpClientParameters httpClientParameters = new HttpClientParameters(SmartResolver.GetInstance<IServiceUrlProvider>().GetManagerApprovalCheckUrl(), request);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        /// <summary>
        /// The BaseResponse body is not read; the parameterless callback only signals that the base
        /// class delivered a response to this method.
        /// </summary>
        private void callback(BaseResponse response)
        {
            successCallback?.Invoke();
        }
    }
}
