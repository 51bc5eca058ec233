/*
 * Gets an auth token. When the lifecycle manager already holds a device it refreshes the token;
 * otherwise it signs in with app version, user name, device type and MAC address. A missing user
 * name falls back to the device UUID. Both paths run their handler with an optional progress
 * indicator and call back only on Success.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public class GetTokenExecuter
    {
        public void execute(Action callback, bool showHud, string username = null, string password = null)
        {
            if (SmartResolver.GetInstance<IApplicationLifecycleManager>().GetDevice() != null)
            {
                refreshToken(callback, username, password, showHud);
                return;
            }
            // The password is not used on the sign-in path.
            signIn(callback, username, showHud);
        }

        private void refreshToken(Action callback, string username, string password, bool showHud)
        {
            username = username ?? getUuid();
            // Without a password the user name, which may itself be the UUID, doubles as the
            // password; e.g. both null give UUID and UUID.
            password = password ?? username;

            IRefreshTokenActionHandler actionHandler = SmartResolver.GetInstance<IRefreshTokenActionHandler>();
            actionHandler.Initialize(username, password);
            ExecuteActionHandlerAsync(actionHandler, showHud, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    callback?.Invoke();
                }
            });
        }

        private void signIn(Action callback, string username, bool showHud)
        {
            username = username ?? getUuid();

            DeviceType deviceType = SmartResolver.GetInstance<IMobileDeviceProperties>().getDeviceType();

            Shared.MivaLin.Interfaces.IDeviceManager deviceManager = SmartResolver.GetInstance<Shared.MivaLin.Interfaces.IDeviceManager>();
            string deviceMacAddress = deviceManager.macAddress;

            var data = new SignInData(DeviceUtils.getAppVersion(), username, deviceType, deviceMacAddress);
            executeSignInActionHandler(data, showHud, callback);
        }

        private string getUuid()
        {
            return SmartResolver.GetInstance<IUuidManager>().getUuid();
        }

        private void executeSignInActionHandler(SignInData data, bool showHud, Action callback)
        {
            // Stored configurations are cleared before the new sign-in handler even starts.
            AppConfiguration.Instance.CleanConfigurations();

            ISignInActionHandler signInActionHandler =
                        SmartResolver.GetInstance<ISignInActionHandler>();
            // The last known location is passed along with the sign-in data.
            signInActionHandler.Initialize(data, SmartResolver.GetInstance<ILocationManager>().getLastLocation());

            ExecuteActionHandlerAsync(signInActionHandler, showHud, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    callback?.Invoke();
                    return;
                }
            });

        }

        /// <summary>
        /// Callers cannot await this; results reach them only through completion.
        /// </summary>
        private async void ExecuteActionHandlerAsync(
                                IActionHandlerBase actionHandler,
                                bool showHud,
                                Action<ActionHandlerOutcome> completion)
        {
            if (showHud) HUD.Instance.Show("");
            var outcome = await actionHandler.ExecuteAsync();
            if (showHud) HUD.Instance.Hide();
            // An Unauthorized outcome skips completion entirely, so the caller's callback never
            // runs for it.
            if (outcome != ActionHandlerOutcome.Unauthorized)
            {
                completion?.Invoke(outcome);
            }
        }
    }
}
