/*
 * Logs in an administrator. initialize keeps the uuid, password and callback and resolves the
 * admin login URL. Execute posts them as an AdminLoginRequest, and the user contract in the
 * UserResponse is converted to a Shared.User for the caller. Response status handling comes from
 * SmartResponseServiceAgentBase.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class AdminLoginServiceAgent : SmartResponseServiceAgentBase<UserResponse>, IAdminLoginServiceAgent, IServiceAgentBase
    {
        private string uuid;
        private string password;
        private Action<Shared.User> callback;
        private string url;
        public void initialize(string uuid, string password, Action<Shared.User> callback)
        {
            this.uuid = uuid;
            this.password = password;
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminLoginFullURL();
        }
        public async Task Execute()
        {
            AdminLoginRequest adminLoginRequest = new AdminLoginRequest(uuid, password);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, adminLoginRequest);
            await GeneralAsyncLoad(httpClientParameters, successCallback);
        }
        private void successCallback(UserResponse response)
        {
            // response.user is handed to UserConverter as is, and the caller receives whatever
            // that converter returns; a null callback is skipped.
            Shared.MivaLin.Contracts.UserContract contract = response.user;
            Shared.User user = new UserConverter().Convert(contract);
            callback?.Invoke(user);
        }
    }
}
