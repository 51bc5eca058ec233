/*
 * Shows the customer's past orders. View creation initializes the history inspector and records
 * the current order id. Each view start fetches history only if none is held, and alerts when
 * there is no customer id or a successful fetch returns no orders.
 */
using System.Collections.Generic;

namespace Shared
{
	public class HistoricalTransactionsViewModel : MenuViewModel
	{
		public IHistoricalOrdersModelInspector historicalOrdersModelInspector { get; private set; }

		public override void OnViewCreate ()
		{
			base.OnViewCreate ();

			historicalOrdersModelInspector = SmartResolver.GetInstance<IHistoricalOrdersModelInspector>();
			historicalOrdersModelInspector.Initialize();
			if (GetSmartOrder() != null)
			{
				OrderId = GetSmartOrder().id.ToString() ?? "";
			}
		}

		public override void OnViewStart ()
		{
			base.OnViewStart ();
			// History already held in the inspector is shown as is, without another request.
			if (!hasHistoricalOrders ()) {
				getHistoricalOrders ();
			}
		}

		void getHistoricalOrders ()
		{
			string customerId = ShopperUtils.getCustomerId ();
			// Without a customer id there is nothing to request, so the empty-history alert is
			// shown immediately.
			if (customerId == null) {
				showNoHistoryPopup ();
				return;
			}
			var executer = SmartResolver.GetInstance<IGetHistoryActionHandler> ();
			executer.Initialize (customerId);
			ExecuteActionHandlerAsync (executer, true, delegate(ActionHandlerOutcome outcome) {
				// Only a successful outcome with a null or empty list triggers the alert; failures
				// are left to the action handler's own reporting.
				if (outcome == ActionHandlerOutcome.Success) {
					if (historicalOrdersModelInspector.HistoricalOrders == null || historicalOrdersModelInspector.HistoricalOrders.Count == 0) {
						showNoHistoryPopup ();
					}
				}
			});
		}

		bool hasHistoricalOrders ()
		{
			return historicalOrdersModelInspector.HistoricalOrders != null && historicalOrdersModelInspector.HistoricalOrders.Count > 0;
		}

		void showNoHistoryPopup(){
			SmartPopup.Instance.Alert (new NoHistoricalOrdersSmartException ());
		}

		public override List<MenuComponent> getMenuComponents()
		{
			return noOrderComponents;
		}
		
		public void GoBack(){
			// Clears the held history before signalling sign-in completion with null, so the next
			// visit fetches again.
			historicalOrdersModelInspector.Clear();
			SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted(null);
		}
	}	
}
