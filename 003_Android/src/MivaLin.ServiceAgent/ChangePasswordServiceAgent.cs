/*
 * Changes a user's password. Execute posts the user id with the old and new passwords. On a
 * successful response that carries a token, it installs that token as the Bearer admin
 * authentication on SmartHttpClient.Instance, then tells the callback whether the change
 * succeeded.
 */
namespace MivaLin.ServiceAgent
{
    using System;
    using System.Threading.Tasks;
    using Shared;

    public class ChangePasswordServiceAgent : SmartResponseServiceAgentBase<ChangePasswordResponse>, IChangePasswordServiceAgent
    {
        string userId;
        string newPassword;
        string oldPassword;
        string url;
        Action<bool> callbackAction;

        public void Initialize(string userId, string newPassword, string oldPassword, Action<bool> callbackAction)
        {
            this.userId = userId;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
            this.callbackAction = callbackAction;
            this.url = SmartResolver.GetInstance<IServiceUrlProvider>().GetChangePasswordFullURL();
        }

        public async Task Execute()
        {
            // The request takes the old password before the new one, the reverse of Initialize's
            // parameter order.
            var bodyContent = new ChangePasswordRequest(userId, oldPassword, newPassword);
            var requestParameters = new HttpClientParameters(this.url, bodyContent);
            await GeneralAsyncLoad(requestParameters, callback);
        }

        private void callback(ChangePasswordResponse response)
        {
            var succeeded = response.succeeded;
            if (succeeded)
            {
                if (response.token != null)
                {
                    SmartHttpClient.Instance.setAdminAuthentication("Bearer", response.token);
                }
            }

            // A success without a token leaves the existing authentication in place.
            this.callbackAction?.Invoke(succeeded);
        }
    }
}
