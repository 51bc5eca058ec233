/*
 * Shows the operator box list for the selected store. When the view is created, it reads the store
 * id and loads boxes only if the shared box inspector holds none yet. A row click stores that
 * box's id in the box inspector and opens the box screen.
 */
using System.Collections.Generic;

namespace Shared
{
	public class OperatorBoxListViewModel : AdminMenuViewModel
	{
		long storeId;

		ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;
		public IOperatorBoxListModelInspector boxesModelInspector { get; private set; }

		public override void OnViewCreate ()
		{
			base.OnViewCreate ();
			selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector> ();
			storeId = selectedStoreActivityModelInspector.StoreId;
			boxesModelInspector = SmartResolver.GetInstance<IOperatorBoxListModelInspector> ();
			// A non-empty list already in the shared inspector is reused, so returning to this
			// screen does not refetch.
			if (boxesModelInspector.Boxes != null && boxesModelInspector.Boxes.Count > 0) {
				return;
			}
			load ();
		}

		public void load ()
		{
			ExecuteGetOperatorBoxListActionHandler ();
		}

		public void OnRowClicked (int position)
		{
			// The position indexes the inspector's Boxes list directly, so rows must be shown in
			// that list's order.
			SmartResolver.GetInstance<IOperatorBoxModelInspector>().BoxId = boxesModelInspector.Boxes [position].id;
			SmartNavigator.Instance.Navigate<OperatorBoxViewModel> ();
		}

		void ExecuteGetOperatorBoxListActionHandler ()
		{
			var executer = SmartResolver.GetInstance<IGetOperatorBoxListActionHandler> ();
			executer.Initialize (storeId);
			ExecuteActionHandlerAsync (executer);
		}

		public void GoBack(){
			// Clearing the shared list makes the next OnViewCreate load fresh data.
			boxesModelInspector.Clear();
			SmartNavigator.Instance.Navigate<AdminOrderListViewModel> ();
		}

		public override List<MenuComponent> getMenuComponents()
		{
			return adminComponents;
		}
	}
}
