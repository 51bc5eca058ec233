/*
 * Recovers an order for a device through a resolved service agent. On success the recovered order
 * goes to the order recovery inspector and the shopper to the transaction lifecycle manager, and
 * the outcome becomes OrderRecoveryComplete. Initialize must run first.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class OrderRecoveryActionHandler : ActionHandlerBase,IOrderRecoveryActionHandler
	{
		private long orderId;
		private long deviceId;
		private IOrderRecoveryModelInspector orderRecoveryModelInspector;

		public void Initialize(long orderId,long deviceId)
		{
			this.orderId = orderId;
			this.deviceId = deviceId;
			// The inspector is resolved once here, so ExecuteAsync relies on Initialize having
			// run.
			this.orderRecoveryModelInspector = SmartResolver.GetInstance<IOrderRecoveryModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IOrderRecoveryServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderRecoveryServiceAgent>();
			serviceAgent.Initialize (orderId, deviceId, callback);
			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		private void callback(Shared.SmartOrder order, Shared.Shopper shopper)
		{
			// The order is not made the current one here, unlike the shopper.
			this.orderRecoveryModelInspector.Order = order;
			SmartResolver.GetInstance<ITransactionLifecycleManager> ().SetShopper (shopper);
			generateOutcome ();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.OrderRecoveryComplete;
		}
	}
}
