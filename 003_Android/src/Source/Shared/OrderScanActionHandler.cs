/*
 * Sends a scanned barcode and a device id to a service agent. On the agent's success callback it
 * stores the returned order and shopper in the transaction lifecycle manager and reports Success.
 * Initialize must run before ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;


namespace Shared
{
	public class OrderScanActionHandler : ActionHandlerBase, IOrderScanActionHandler
	{
		string barcode;
		long deviceId;

		public void Initialize(string barcode, long deviceId)
		{
			this.barcode = barcode;
			this.deviceId = deviceId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IOrderScanServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderScanServiceAgent>();
			serviceAgent.Initialize(barcode, deviceId, successCallback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void successCallback(SmartOrder order, Shopper shopper)
		{
			 var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			transactionLifecycleManager.SetSmartOrder(order);
			transactionLifecycleManager.SetShopper(shopper);

			// Success is set only after both the order and the shopper are stored.
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
