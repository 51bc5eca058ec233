/*
 * Approves an intervention on an order. It passes the result's id and approverId to a resolved
 * service agent, and on success stores both the order and the shopper in the transaction lifecycle
 * manager, then sets interventionApproved. Initialize must run before ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class ApproveInterventionActionHandler : ActionHandlerBase, IApproveInterventionActionHandler
	{
		private long orderId;
		private AbstractInterventionResult interventionResult;

		public void Initialize(long orderId, AbstractInterventionResult interventionResult)
		{
			this.orderId = orderId;
			this.interventionResult = interventionResult;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IApproveInterventionServiceAgent serviceAgent = SmartResolver.GetInstance<IApproveInterventionServiceAgent>();
			serviceAgent.Initialize(orderId, interventionResult.id, interventionResult.approverId, calback);

			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		/// <summary>
		/// Runs only on success; the order argument passed to generateOutcome does not affect the
		/// outcome.
		/// </summary>
		private void calback(SmartOrder order, Shopper shopper)
		{
			ITransactionLifecycleManager manager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			manager.SetSmartOrder(order);
			manager.SetShopper(shopper);
			generateOutcome(order);
		}

		private void generateOutcome(SmartOrder order)
		{
			this.outcome = ActionHandlerOutcome.interventionApproved;
		}
	}
}
