/*
 * Logs in again with a uuid and a password to get a fresh bearer token. It installs that token on
 * the shared SmartHttpClient before notifying the caller.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class RefreshTokenServiceAgent : SmartResponseServiceAgentBase<RefreshTokenLoginResponse>, IRefreshTokenServiceAgent
    {
        private     string uuid;
        private     string password;
        private     Action callbackAction;
        private     string url;

        /// <inheritdoc />
        public void initialize (string uuid, string password, Action callbackAction)
        {
            this.uuid           = uuid;
            this.password       = password;
            this.callbackAction = callbackAction;
            this.url            = SmartResolver.GetInstance < IServiceUrlProvider >().GetSecurityLoginFullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            RefreshTokenLoginRequest request    = new RefreshTokenLoginRequest(uuid, password);
            HttpClientParameters     parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(RefreshTokenLoginResponse response)
        {
            var token = response.token;
            if(token != null)
            {
                // When uuid and password match, the token becomes the regular authentication; any
                // other pair installs it as the admin authentication. Example: ("abc", "abc") sets
                // the regular token and ("abc", "xyz") sets the admin one.
                if (uuid.Equals(password))
                {
                    // DEVICE!
                    SmartHttpClient.Instance.setAuthentication("Bearer", token);
                }
                else
                {
                    // USER!
                    SmartHttpClient.Instance.setAdminAuthentication("Bearer", token);
                }
                
            }
            // The handler runs even when no token came back. It carries no result, so the caller
            // cannot tell from it whether authentication changed.
            callbackAction?.Invoke();
        }       
    }
}
