/*
 * Adds a priced department item to an order. Initialize stores the order, department id, price,
 * entry method, optional user, optional barcode and warning callback. ExecuteAsync hands these to
 * a resolved service agent and awaits it. On success the agent calls successCallback, which runs
 * the base handling, stores the returned order in the transaction lifecycle manager and sets
 * outcome to Success.
 */
using System.Threading.Tasks;

using MivaLin.ServiceAgent;
using com.mivalin.devices.api;
using Shared.MivaLin.Model;

namespace Shared
{
	public class AddDepartmentItemActionHandler : ChangeOrderActionHandler, IAddDepartmentItemActionHandler
	{
		private long orderId;
		private long departmentId;
		private double price; 
		private BarcodeEntryMethod entryMethod; 
		private SmartBarcode smartBarcode; 
		private long? userId;

		public void Initialize(long orderId, Department department, double price, BarcodeEntryMethod entryMethod, long? userId, System.Action<ActionHandlerOutcome> warningCallback, SmartBarcode smartBarcode = null)
		{
			this.orderId = orderId;
			// Only the department's id is kept, so a null department throws here.
			this.departmentId = department.id;
			this.price = price;
			this.entryMethod = entryMethod;
			this.smartBarcode = smartBarcode;
			this.userId = userId;
			this.warningCallback = warningCallback;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IAddDepartmentItemServiceAgent> ();
			serviceAgent.Initialize(orderId, departmentId, price, entryMethod, userId, successCallback, smartBarcode);

			await ExecuteAsync(serviceAgent);

			return outcome;
		}

		protected override void successCallback (SmartOrder order, Shopper shopper) 
		{
			base.successCallback (order, shopper);

			transactionLifecycleManager.SetSmartOrder(order);

			generateOutcome();
		}

		private void generateOutcome()
		{
			outcome = ActionHandlerOutcome.Success;
		}
	}
}
