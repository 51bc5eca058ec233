/*
 * Sends a new price for one scanned item of an order, with an optional user id, through a resolved
 * service agent. On success it stores the order and the shopper in the transaction lifecycle
 * manager and sets Success. Initialize must run before ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class PriceOverrideActionHandler : ActionHandlerBase, IPriceOverrideActionHandler
	{
		private long orderId;
		private ScannedItem scannedItem;
		private double newPrice;
		private long? userId;

		public void Initialize(long orderId, ScannedItem scannedItem, double newPrice, long? userId)
		{
			this.orderId = orderId;
			this.scannedItem = scannedItem;
			this.newPrice = newPrice;
			this.userId = userId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IPriceOverrideServiceAgent serviceAgent = SmartResolver.GetInstance<IPriceOverrideServiceAgent>();
			serviceAgent.Initialize(orderId, scannedItem, newPrice, userId, callback);

			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		/// <summary>
		/// Called only on success; the order is set before the shopper, and then the outcome is
		/// set.
		/// </summary>
		private void callback(SmartOrder order, Shopper shopper)
		{
			ITransactionLifecycleManager manager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			manager.SetSmartOrder(order);
			manager.SetShopper(shopper);
			generateOutcome();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.Success;
		}
	}
}
