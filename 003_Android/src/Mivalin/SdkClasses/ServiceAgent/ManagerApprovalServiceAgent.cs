/*
 * Submits a manager approval for a user id and signals completion. The request is a UserRequest
 * built from the stored userId. The reply body is ignored by callback, which only invokes the
 * parameterless action when one was supplied.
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
    public class ManagerApprovalServiceAgent : SmartResponseServiceAgentBase<BaseResponse>, IManagerApprovalServiceAgent, IServiceAgentBase
    {
        private long userId;
        private Action successCallback;
        public void initialize(long userId, Action successCallback)
        {
            this.userId = userId;
            this.successCallback = successCallback;
        }
        public async Task Execute()
        {
            // Unlike agents that look up their URL in initialize, this one takes the URL from
            // whatever IServiceUrlProvider SmartResolver returns at each Execute.
            string url = SmartResolver.GetInstance<IServiceUrlProvider>().GetManagerApprovalUrl();
            Shared.MivaLin.Contracts.Requests.UserRequest requestModel = new Shared.MivaLin.Contracts.Requests.UserRequest(userId);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, requestModel);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(BaseResponse response)
        {
            successCallback?.Invoke();
        }
    }
}
