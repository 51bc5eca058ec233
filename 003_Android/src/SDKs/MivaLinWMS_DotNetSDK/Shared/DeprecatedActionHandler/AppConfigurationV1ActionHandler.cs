/*
 * Fetches the app configuration through the V1 service agent. On a result, it resets the supported
 * cart types to null and hands the configuration to the application lifecycle manager. A network
 * failure yields Offline instead of the inherited handling.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    [Obsolete("[3.11.0] AppConfigurationV1 is deprecated, please use AppConfigurationActionHandler instead.")]
    public class AppConfigurationV1ActionHandler : ActionHandlerBase, IAppConfigurationV1ActionHandler
    {
        public void initialize()
        {
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            SmartLogger.info(GetType().Name, "Executing old get config");
            var serviceAgent = SmartResolver.GetInstance<IAppConfigurationV1ServiceAgent>();
            serviceAgent.initialize(successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }

        private void successCallback(SmartAppConfiguration appConfiguration)
        {
            SmartLogger.info(GetType().Name, "Old get config ended");
            // Cart types are reset to null before the configuration is stored, so a list from an
            // earlier fetch does not stay alongside the new configuration.
            SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes = null;
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(appConfiguration);
            // Outcome management
            outcome = ActionHandlerOutcome.Success;
        }
    }
}
