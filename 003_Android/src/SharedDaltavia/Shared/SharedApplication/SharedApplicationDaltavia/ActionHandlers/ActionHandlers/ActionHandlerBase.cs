/*
 * Runs a service agent and turns any SmartException it throws into an outcome value, a popup, or
 * both. ExecuteAsync stores the agent, resets the outcome to Failed and awaits Execute; subclasses
 * set the outcome from their success callbacks, while caught exceptions go through
 * handleException. handleException sends warnings to ReportWarning and sorts errors by code.
 * Subclasses override the virtual reporters. The canceled flag set by Cancel is consumed and
 * cleared by whichever report runs next.
 */
using System;
using System.Threading.Tasks;

using MivaLin.ServiceAgent;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
	public abstract class ActionHandlerBase
	{
		private IServiceAgentBase serviceAgent;
		
		protected ActionHandlerOutcome outcome { get; set; }
		
		protected bool canceled { get; set; }

		protected async Task ExecuteAsync(IServiceAgentBase serviceAgent)
		{
			this.serviceAgent = serviceAgent;
			// Resetting first means a run whose callback never fires and whose error maps to no
			// outcome returns Failed; only SmartException is caught, so other exceptions reach the
			// caller.
			ResetOutcome();
			try
			{
				await serviceAgent.Execute();
			}
			catch(SmartException e)
			{
				handleException(e);
			}
		}
		
		public void Cancel()
		{
			canceled = true;
			serviceAgent?.Cancel();
		}

		private void handleException(SmartException e)
		{
			if (e is SmartWarning)
			{
				ReportWarning(e as SmartWarning);
			}
			else
			{
				switch(e.code)
				{
					case 80401:
						ReportUnauthorized();
						break;
					case (int)Codes.NETWORK_TRY_AGAIN:
						BaseViewModel.lastOperationOffline = true;
						handleNetworkException(e);
						break;
					// Code 715 is handled as NETWORK_TRY_AGAIN, and its message code is rewritten
					// so the popup shows that message.
					case 715:
						BaseViewModel.lastOperationOffline = true;
						e.setMessageCode((int)Codes.NETWORK_TRY_AGAIN);
						handleNetworkException(e);
						break;
					case 202:
						outcome = ActionHandlerOutcome.OrderNotExist;
						break;
					default:
						BaseReportError(e);
						break;
				}
			}
		}

		private void BaseReportError(SmartException smartException)
		{
			if (smartException is NetworkSmartException)
			{
				BaseViewModel.lastOperationOffline = true;
				handleNetworkException(smartException);
			}
			else
			{
				ReportError(smartException);
			}
		}

		protected virtual void handleNetworkException(SmartException smartException)
		{
			// A cancel produces the Canceled outcome once, and clearing the flag keeps it from
			// affecting the next run.
			if(canceled)
			{
				outcome = ActionHandlerOutcome.Canceled;
				canceled = false;
			}
			else  if(ActionHandlerExecuter.cancelRequested) {

			}
			else 
			{
				SmartPopup.Instance.Alert(smartException);
			}
		}

		protected virtual void ReportError(SmartException smartException)
		{
			if (canceled == true)
			{
				canceled = false;
			}
			else
			{
				// Only Fatal and Error levels show a popup; any other level is dropped silently
				// and the outcome stays as it was.
				switch (smartException.level)
				{
					case ExceptionLevel.Fatal:
					case ExceptionLevel.Error:
						SmartPopup.Instance.Alert(smartException);
						break;
				}
			}
		}

		protected virtual void ReportWarning(SmartWarning smartWarning)
		{
			if (canceled == true)
			{
				canceled = false;
			}
			else
			{
				switch (smartWarning.level)
				{
					case ExceptionLevel.Error:
						SmartPopup.Instance.Alert(smartWarning);
						break;
					case ExceptionLevel.Info:
					case ExceptionLevel.Warning:
						// For Info and Warning the code is stored as a string key with value true
						// once the alert closes; for Approve it is stored only when the user
						// confirms.
						SmartPopup.Instance.Alert(smartWarning, null, () => {
							AppManager.instance.AddObjectToAdditionalAttributes(smartWarning.code + "", true);
						});
						break;
					case ExceptionLevel.Approve:
						SmartPopup.Instance.Confirm(smartWarning, null, (bool confirm) => {
							if (confirm)
							{
								AppManager.instance.AddObjectToAdditionalAttributes(smartWarning.code + "", true);
							}
						});
						break;
				}
			}
		}

		private void ReportUnauthorized()
		{
			outcome = ActionHandlerOutcome.Unauthorized;
		}

		protected void ReportServiceNotFound()
		{
			outcome = ActionHandlerOutcome.ServiceNotFound;
		}
		
		private void ResetOutcome()
		{
			outcome = ActionHandlerOutcome.Failed;
		}
	}
}
