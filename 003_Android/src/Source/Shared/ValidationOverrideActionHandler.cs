/*
 * Sends an operator's validation override for an order, with a chosen reason, through a service
 * agent. On success it stores the updated order, reports Success and clears the shared reasons
 * inspector. A warning that carries reasons instead loads them into that inspector and reports
 * OverrideReasonRequired. Error code 206 maps to UnapprovedInterventions.
 */
using System;
using MivaLin.ServiceAgent;
using System.Threading.Tasks;

using com.mivalin.client.api;

namespace Shared
{
	public class ValidationOverrideActionHandler : ChangeOrderActionHandler, IValidationOverrideActionHandler
	{
		long orderId                        = 0L;
		long operatorUserId                 = 0L;
		ReasonType reason                   = null;

		public void Initialize(long orderId, long operatorUserId, ReasonType reason)
		{
			this.orderId = orderId;
			this.operatorUserId = operatorUserId;
			this.reason = reason;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IValidationOverrideOrderServiceAgent serviceAgent = SmartResolver.GetInstance<IValidationOverrideOrderServiceAgent>();
			serviceAgent.Initialize(orderId, operatorUserId, reason, successCallback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		protected override void successCallback(SmartOrder order, Shopper shopper)
		{
			// The base change-order handling runs before this class stores the order and clears
			// the reasons.
			base.successCallback(order, shopper);

			SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);

			outcome = ActionHandlerOutcome.Success;
			SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Clear();
		}

		protected override void ReportWarning(SmartWarning smartWarning)
		{
			// Only a warning that carries a reasons list is handled here, and that warning is not
			// passed to the base class. The view model reacts to the resulting outcome by
			// reopening the reasons screen.
			if (smartWarning is PushOrderSmartWarning)
			{
				var pushOrderSmartWarning = (PushOrderSmartWarning)smartWarning;
				SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Reasons = pushOrderSmartWarning.Reasons;
				outcome = ActionHandlerOutcome.OverrideReasonRequired;
				return;
			}

			base.ReportWarning(smartWarning);
		}

		protected override void ReportError(SmartException smartException)
		{
			// unapproved interventions error handling
			if (smartException.code == 206)
			{
				outcome = ActionHandlerOutcome.UnapprovedInterventions;
			}

			// Base reporting still runs for code 206 after the outcome has been set.
			base.ReportError(smartException);
		}
	}
}
