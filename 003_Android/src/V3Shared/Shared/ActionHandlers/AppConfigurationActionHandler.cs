/*
 * Fetches the app configuration through the resolved service agent and reports the result as an
 * ActionHandlerOutcome. ExecuteAsync registers successCallback on the agent before awaiting the
 * base run. The returned outcome is whatever successCallback or the error overrides set during
 * that run: Success after the new configuration is stored, Offline on a network exception, and
 * ServiceNotAcceptable for that error code.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    [System.Obsolete("[3.16.0] AppConfigurationActionHandler is deprecated, please use MobileConfigurationActionHandler instead.")]
    public class AppConfigurationActionHandler: ActionHandlerBase, IAppConfigurationActionHandler
	{

		public void initialize()
		{
		}

        async public Task<ActionHandlerOutcome> ExecuteAsync()
		{
			SmartLogger.info(GetType().Name, "Executing new get config");
			var appConfigurationServiceAgent = SmartResolver.GetInstance<IAppConfigurationServiceAgent>();
			appConfigurationServiceAgent.initialize(successCallback);
			await ExecuteAsync(appConfigurationServiceAgent);
			return outcome;
		}

        private void successCallback(SmartAppConfiguration appConfiguration)
        {
            SmartLogger.info(GetType().Name, "New get config ended");
			SmartResolver.GetInstance<ICartTypesConfiguration>().SupportedCartTypes = null;
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(appConfiguration);

            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Offline;
		}

        protected override void ReportError(SmartException smartException)
        {
			SmartLogger.error(GetType().Name, "New get config exception - " + smartException.code);

			// Only the not-found and not-acceptable codes are handled here, and the first goes
			// through ReportServiceNotFound; every other code falls through to the base reporter.
			if ((int)SmartException.ErrorCode.SERVICE_NOT_FOUND == smartException.code)
			{
				ReportServiceNotFound();
			}
			else if ((int)SmartException.ErrorCode.ERROR_SERVICE_NOT_ACCEPTABLE == smartException.code)
			{
				outcome = ActionHandlerOutcome.ServiceNotAcceptable;
			}
			else
			{
				base.ReportError(smartException);
			}
		}
	}
}
