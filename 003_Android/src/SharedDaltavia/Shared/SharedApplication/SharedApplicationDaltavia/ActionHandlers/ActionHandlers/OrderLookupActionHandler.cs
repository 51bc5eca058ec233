/*
 * Looks up an order, optionally by order id and device id; Initialize must run before
 * ExecuteAsync. On success the agent calls callback, which stores the order and shopper in the
 * transaction lifecycle manager, refreshes currency info and sets the outcome: OrderDoesNotExist
 * for a null order, otherwise OrderFound. A SERVICE_NOT_FOUND error becomes the ServiceNotFound
 * outcome instead of a popup.
 */
using System.Threading.Tasks;

using MivaLin.ServiceAgent;
using Shared.MivaLin.Views.Converters;

namespace Shared
{
	public class OrderLookupActionHandler : ActionHandlerBase, IOrderLookupActionHandler
	{
		private long? orderId; 
		private long? deviceId; 
		
		public void Initialize(long? orderId = null, long? deviceId = null)
		{
			this.orderId = orderId; 
			this.deviceId = deviceId; 
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IOrderLookupServiceAgent> ();
			serviceAgent.Initialize(orderId, deviceId, callback);

			await ExecuteAsync(serviceAgent);
			
			// Read after the await, so it holds the callback's result, an outcome mapped from an
			// error, or the default Failed.
			return outcome;
		}

		private void callback(SmartOrder order, Shopper shopper)
		{
			var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			transactionLifecycleManager.SetSmartOrder(order);
			transactionLifecycleManager.SetShopper(shopper);

			SmartCurrency.updateInfo();

			generateOutcome(order);
		}

		private void generateOutcome(SmartOrder order)
		{
			outcome = order == null ? ActionHandlerOutcome.OrderDoesNotExist : ActionHandlerOutcome.OrderFound;
		}

		protected override void ReportError(SmartException smartException)
		{
			if (smartException.code == (int)SmartException.ErrorCode.SERVICE_NOT_FOUND)
			{
				ReportServiceNotFound();
			}
			else
			{
				base.ReportError(smartException);
			}
		}
		
	}
}
