/*
 * Pushes a stored order, shopper and device through a resolved order-sync service agent and turns
 * the result into an ActionHandlerOutcome. Initialize must run before ExecuteAsync, because the
 * agent is built from the stored fields. The agent is handed successCallback, which stores the
 * returned order in the transaction lifecycle manager and sets Success. An already-pushed error
 * maps to OrderAlreadyPushed, and a network failure maps to Offline instead of being reported as
 * an error.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class OrderSyncActionHandler : ChangeOrderActionHandler, IOrderSyncActionHandler
	{
		private SmartOrder smartOrder;
		private Shopper shopper;
		private Device device;

		public void Initialize(SmartOrder smartOrder, Shopper shopper, Device device, Action<ActionHandlerOutcome> warningCallback)
		{
			this.smartOrder = smartOrder;
			this.shopper = shopper;
			this.device = device;

			this.warningCallback = warningCallback;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IOrderSyncServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderSyncServiceAgent>();
			serviceAgent.Initialize(smartOrder, shopper, device, successCallback);

			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		protected override void successCallback(SmartOrder order, Shopper shopper)
		{
			base.successCallback(order, shopper);

			SmartResolver.GetInstance<ITransactionLifecycleManager>().SetSmartOrder(order);

			GenerateOutcome();
		}

		private void GenerateOutcome()
		{
			this.outcome = ActionHandlerOutcome.Success;
		}

		protected override void ReportError(SmartException smartException)
		{
			if (smartException.code == (int)Codes.ERROR_CODE_ORDER_ALREADY_PUSHED)
				outcome = ActionHandlerOutcome.OrderAlreadyPushed;
			else
				base.ReportError(smartException);
		}

		/// <summary>
		/// Network failures skip ReportError entirely, so the only effect is the Offline outcome.
		/// </summary>
		protected override void handleNetworkException(SmartException smartException)
		{
			this.outcome = ActionHandlerOutcome.Offline;
		}
	}
}
