/*
 * Reacts to a new app configuration: clears the cached supported cart types, hands the
 * configuration to the lifecycle manager, switches log upload support, then calls an overridable
 * hook.
 */
namespace Shared
{
    public class OnAppConfigurationChangedBase: Shared.MivaLin.Interfaces.IOnAppConfigurationChanged
    {
        public void onChange(SmartAppConfiguration appConfiguration)
        {
            SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes = null;
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(appConfiguration);
            SmartResolver.GetInstance<UploadFileExecuter>().setIsSupported(appConfiguration.hhdConfiguration.sendLogsToStorageEnabled);
            handleConfiguraion(appConfiguration);
        }

        /// <summary>
        /// Empty hook that subclasses override; it runs after the shared steps in onChange.
        /// </summary>
        protected virtual void handleConfiguraion(SmartAppConfiguration appConfiguration)
        {
        }
    }
}
