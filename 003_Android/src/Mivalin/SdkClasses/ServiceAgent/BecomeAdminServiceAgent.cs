/*
 * Authenticates an admin by password against a URL built from the app user id, and returns the
 * converted user. The class is marked obsolete in favour of AdminLoginServiceAgent, so every use
 * raises a compiler warning.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Contracts.Converters;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    [System.Obsolete("[3.16.0] This class is obsolete- use AdminLoginServiceAgent instead")]
    public class BecomeAdminServiceAgent : ServiceAgentBase<UserContract>, IBecomeAdminServiceAgent, IServiceAgentBase
    {
        private string adminPass;
        private Action<Shared.User> callback;
        private string url;
        public void Initialize(string appUserId, string adminPass, bool isV4, Action<Shared.User> callback)
        {
            this.adminPass = adminPass;
            this.callback = callback;
            // isV4 picks the endpoint: true uses GetAdminAuthFullURL and false uses
            // GetAdminV2AuthFullURL; appUserId is used only in the URL.
            if (isV4)
            {
                url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminAuthFullURL(appUserId);
            }
            else
            {
                url = SmartResolver.GetInstance<IServiceUrlProvider>().GetAdminV2AuthFullURL(appUserId);
            }
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, adminPass);
            await GeneralAsyncLoad(httpClientParameters, Callback);
        }
        private void Callback(UserContract userContract)
        {
            UserConverter converter = new UserConverter();
            // The callback is invoked without a null check, so Initialize must receive a non-null
            // delegate.
            callback.Invoke(converter.Convert(userContract));
        }
    }
}
