/*
 * Signs in with the SignInData given to Initialize. The V3 service agent receives that data along
 * with callback. When an AppUser comes back, the callback logs the device id, hands the user to
 * the application lifecycle manager and marks Success through the base helper.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class SignInV3ActionHandler : SignInActionHandlerBase, ISignInV3ActionHandler
    {
        private SignInData signInData;

        public void Initialize(SignInData signInData)
        {
            this.signInData = signInData;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            SmartLogger.info(GetType().Name, "Executing sign in");
            var serviceAgent = SmartResolver.GetInstance<ISignInV3ServiceAgent>();
            serviceAgent.Initialize(signInData, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(AppUser appUser)
        {
            SmartLogger.info(GetType().Name, "Sign in ended - appUserId - " + DeviceUtils.getId());
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppUser(appUser);
            generateOutcome();
        }
    }
}
