/*
 * Signs in through the older customer endpoint and returns an AppUser. Initialize keeps the
 * sign-in data and handler. Execute posts a SignInRequest with only the uuid and app version.
 * successCallback stores any returned token as the bearer authentication before building the
 * AppUser from the response contract.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    public class SignInV3ServiceAgent : SmartResponseServiceAgentBase<AppUserResponse>, ISignInV3ServiceAgent
    {
        private SignInData      signInData;
        private Action<AppUser>  callback;
        private string          url;

        /// <inheritdoc />
        public void Initialize(SignInData signInData, Action<AppUser> callback)
        {
            this.signInData = signInData;
            this.callback   = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetOldCustomerSignInFullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // Device type, location and MAC address are sent as null; only uuid and appVersion
            // come from signInData.
            var request    = new SignInRequest(signInData.uuid,
                                               signInData.appVersion,
                                               null,
                                               null,
                                               null);
            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(AppUserResponse response)
        {
            var appUserContract = response.appUser;
            var token = appUserContract.token;
            // A null token leaves the current authentication untouched; otherwise the token
            // replaces it before the handler runs.
            if(token != null)
            {
                SmartHttpClient.Instance.setAuthentication("Bearer", token);
            }
            var memberContract = appUserContract.member;
            Member member = null;
            // The member is built only when the contract has one, so AppUser can receive a null
            // member.
            if(memberContract != null)
            {
                member = new Member(memberContract.dataExtenders, memberContract.customer);
            }
            // Values are passed positionally, in the order of the AppUser constructor's
            // parameters.
            AppUser appUser = new AppUser(appUserContract.id,
                                          appUserContract.name,
                                          appUserContract.uuid,
                                          appUserContract.appVersion,
                                          appUserContract.trustLevel,
                                          member);
            callback?.Invoke(appUser);
        }       
    }
}
