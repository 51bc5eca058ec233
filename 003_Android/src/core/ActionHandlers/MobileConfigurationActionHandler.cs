/*
 * Fetches a new mobile app configuration through a resolved service agent and reports the result
 * as an ActionHandlerOutcome. Call initialize before ExecuteAsync to turn on error suppression;
 * otherwise the flag keeps its default of false. On success the agent's callback hands the
 * configuration to the registered IOnAppConfigurationChanged listener and sets outcome to Success.
 * With suppression on, errors and warnings are only recorded under "GetConfig" in the error model
 * inspector and are not reported.
 */
using System;
using System.Threading.Tasks;
using Shared.MivaLin.Interfaces;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class MobileConfigurationActionHandler : ActionHandlerBase, IMobileConfigurationActionHandler
	{
		private bool suppressErrors;

		public void initialize(bool suppressErrors = false)
		{
			this.suppressErrors = suppressErrors;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			SmartLogger.info (GetType ().Name, "Executing new mobile config");

			IMobileConfigurationServiceAgent serviceAgent = SmartResolver.GetInstance<IMobileConfigurationServiceAgent>();
			serviceAgent.initialize((SmartAppConfiguration appConfiguration) => this.successCallback(appConfiguration));

			await this.ExecuteAsync(serviceAgent);
			// outcome is the shared field that successCallback or the overridden error hooks set
			// during the awaited call.
			return outcome;
		}

		private void successCallback(SmartAppConfiguration appConfiguration)
		{
			SmartLogger.info (GetType ().Name, "New mobile config ended");
			SmartResolver.GetInstance<IOnAppConfigurationChanged>().onChange(appConfiguration);
			outcome = ActionHandlerOutcome.Success;
		}

		protected override void handleNetworkException(SmartException smartException)
		{
			if (suppressErrors)
			{
				setErrorCode(smartException.code);
			}

			// Offline is set whether or not errors are suppressed; suppression only adds the
			// recorded code.
			outcome = ActionHandlerOutcome.Offline;
		}

		protected override void ReportError(SmartException smartException)
		{
			SmartLogger.error (GetType ().Name, "New mobile config exception - " + smartException.code);
			if (suppressErrors)
			{
				setErrorCode(smartException.code);
				return;
			}

            // Reached only when errors are not suppressed: these two codes get their own handling,
            // and every other code falls through to the base report.
            switch (smartException.code)
            {
                case (int)SmartException.ErrorCode.SERVICE_NOT_FOUND:
                    ReportServiceNotFound();
                    break;
                case (int)SmartException.ErrorCode.ERROR_SERVICE_NOT_ACCEPTABLE:
                    outcome = ActionHandlerOutcome.ServiceNotAcceptable;
                    break;
                default:
                    base.ReportError(smartException);
                    break;
            }
        }

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			if (suppressErrors)
			{
				setErrorCode(smartWarning.code);
				return;
			}
			base.ReportWarning (smartWarning);
		}

		private void setErrorCode(int errorCode = 0)
		{
			IErrorModelInspector inspector = SmartResolver.GetInstance<IErrorModelInspector>();
			// If no inspector resolves, the code is not recorded anywhere.
			if (inspector != null)
			{
				inspector.setError("GetConfig", errorCode);
			}
		}
	}
}
