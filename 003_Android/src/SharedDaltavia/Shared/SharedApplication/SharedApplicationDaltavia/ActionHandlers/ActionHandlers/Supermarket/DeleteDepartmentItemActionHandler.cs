/*
 * Deletes a scanned department item from an order, passing along how its barcode was entered;
 * Initialize must run before ExecuteAsync. The success callback runs the base order-change logic,
 * stores the returned order and sets Success. Errors use the inherited reporting unchanged, so a
 * failure yields Failed or whatever outcome the base maps.
 */
using System.Threading.Tasks;

using MivaLin.ServiceAgent;
using Shared.MivaLin.Model;

namespace Shared
{
	public class DeleteDepartmentItemActionHandler : ChangeOrderActionHandler, IDeleteDepartmentItemActionHandler
	{
		private long orderId;
		private ScannedItem scannedItem;
		private BarcodeEntryMethod barcodeEntryMethod;

		public void Initialize(long orderId, ScannedItem scannedItem, BarcodeEntryMethod entryMethod, System.Action<ActionHandlerOutcome> warningCallback)
		{
			this.orderId = orderId;
			this.scannedItem = scannedItem;
			this.barcodeEntryMethod = entryMethod;
			this.warningCallback = warningCallback;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IDeleteDepartmentItemServiceAgent> ();
			serviceAgent.Initialize(orderId, scannedItem, barcodeEntryMethod, successCallback);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		protected override void successCallback (SmartOrder order, Shopper shopper) 
		{
			base.successCallback (order, shopper);

			var transactionManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			transactionManager.SetSmartOrder(order);

			generateOutcome();
		}

		private void generateOutcome()
		{
			// Success is set whenever the callback fires, even when the returned order is null.
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
