/*
 * Approves the agreement through the V3 endpoint and answers with an app user instead of a
 * shopper. initialize resolves the V3 URL and keeps the user id and handler. Execute sends an
 * ApproveEulaV3Request, and callback rebuilds an AppUser from the AppUserResponse contract and
 * passes it to the completion handler.
 */
using System;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;

namespace MivaLin.ServiceAgent
{
    [Obsolete("Should call V4 since release 3.12")]
    public class ApproveEulaV3ServiceAgent : SmartResponseServiceAgentBase<AppUserResponse>, IServiceAgentBase
    {
        private string              userId;
        private Action <AppUser>    completion;
        private string              url;

        /// <inheritdoc />
        public void initialize(string userId, Action <AppUser> completion)
        {
            this.userId = userId;
            this.completion = completion;
            url = SmartResolver.GetInstance < IServiceUrlProvider>().GetApproveEulaV3FullUrl();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            ApproveEulaV3Request request = new ApproveEulaV3Request(userId);
            HttpClientParameters parameters = new HttpClientParameters(url, request);
            await GeneralAsyncLoad(parameters, callback);
        }

        private void callback(AppUserResponse response)
        {
            var appUserContract = response.appUser;
            var token = appUserContract.token;
            var memberContract = appUserContract.member;
            // member stays null when the contract carries no member, so the AppUser is built with
            // a null member instead of reading fields from a missing memberContract.
            Member member = null;
            if(memberContract != null)
            {
                member = new Member(memberContract.dataExtenders, memberContract.customer);
            }
            // Values are copied from the contract positionally, so their order has to match the
            // AppUser constructor's parameters.
            AppUser appUser = new AppUser(appUserContract.id,
                                          appUserContract.name,
                                          appUserContract.uuid,
                                          appUserContract.appVersion,
                                          appUserContract.trustLevel,
                                          member);
            completion?.Invoke(appUser);
        }
    }
}
