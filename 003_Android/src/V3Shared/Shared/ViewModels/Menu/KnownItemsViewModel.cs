/*
 * Drives the shopping bag screen for the current order. On creation it either loads bag types, if
 * the BYOB inspector has none, or merges them with the order, and then shows the order totals.
 * Add, remove and quantity edits go to the BYOB inspector. DoneButtonClicked sends the quantity
 * differences through the change-bags handler, or after an earlier offline result applies them
 * locally and syncs the order. Both paths end in moveForward, which finishes editing in edit mode
 * and otherwise navigates forward through IKnownItemsNavigator. The offline flag is read and
 * written on the transaction lifecycle manager.
 */
using System.Collections.Generic;
using System;

namespace Shared
{
	public class KnownItemsViewModel : MenuViewModel
	{
		private double _price;
		private double _totalGrossPrice;
		private double _totalReductionPrice;

		public IBYOBModelInspector byobModelInspector { get; set; }
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        private bool LastActionWasOffline {
			get {
				return transactionLifecycleManager.LastActionWasOffline;
			}
			set {
				transactionLifecycleManager.LastActionWasOffline = value;
			}
		}
		private bool isEditMode;

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			// Edit mode is captured once here, while getMenuComponents reads the inspector every
			// time.
			isEditMode = SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode;
			byobModelInspector = SmartResolver.GetInstance<IBYOBModelInspector>();
			// When types must be fetched, updateView below first shows totals without the merge;
			// the handler callback merges and refreshes whatever the outcome.
			if (byobModelInspector.ShoppingBagTypes == null || byobModelInspector.ShoppingBagTypes.Count == 0) {
				ExecuteFindShoppingBagsActionHandler();
			} else {
				byobModelInspector.mergeShoppingBagTypesWithOrder();
			}
			updateView();
		}

		public override void OnViewStart()
		{
			base.OnViewStart();
		}

		public void updateView()
		{
		    // Bound views are refreshed on the main thread from the current order's totals, item
		    // count and id.
		    InvokeOnMainThread(() => 
		    {
		        var smartOrder = GetSmartOrder();
		        _price = smartOrder.totalPrice;
		        _totalGrossPrice = smartOrder.totalGrossPrice;
		        _totalReductionPrice = smartOrder.totalDiscount;
		        _count = smartOrder.totalItems;
		        _orderId = smartOrder.id.ToString();
		        RaiseAllPropertiesChanged();
		    });
		}

		private void ExecuteFindShoppingBagsActionHandler()
		{
			var storeId = GetSmartOrder().store.id;
			var handler = SmartResolver.GetInstance<IFindShoppingBagsActionHandler>();
			handler.Initialize(storeId);
			ExecuteActionHandlerAsync(handler, true, outcome => 
				{
					byobModelInspector.mergeShoppingBagTypesWithOrder();
					updateView();
				});
		}

		public void GoBack()
		{
			SmartResolver.GetInstance<IKnownItemsNavigator>().NavigateForward();
		}

		public void DoneButtonClicked()
		{
			// With no inspector changes, Done does nothing and the screen stays.
			if (!byobModelInspector.ItemsChanged) {
				return;
			}
			ExecuteChangeShoppingBagsActionHandler();
		}

		private void ExecuteChangeShoppingBagsActionHandler()
		{
			// Differences use the edit-mode flag; none at all skips the network and moves forward
			// directly.
			var quantityDifferences = byobModelInspector.getQuantityDifferences(isEditMode);
			if (quantityDifferences == null || quantityDifferences.Count == 0) {
				moveForward();
				return;
			}
			var orderId = GetSmartOrder().id;
			// After an earlier offline result, each difference is applied to the active order
			// locally and an order sync replaces the change-bags request.
			if (LastActionWasOffline) {
					var offlineBagHandler = new Shared.MivaLin.ViewModel.ActionHandler.Items.OfflineBagHandler();
					foreach (var item in quantityDifferences)
					{
						offlineBagHandler.addOrUpdateOfflineItemInActiveOrder(item, item.quantity);
						offlineBagHandler.removeItemFromActiveOrderListIfNeccessary();
					}
					ExecuteOrderSyncActionHandler();
				return;
			}
			var handler = SmartResolver.GetInstance<IChangeShoppingBagsActionHandler>();
			handler.Initialize(quantityDifferences, orderId);
			ExecuteActionHandlerAsync(handler, true, changeShoppingBagsCallback);
		}

		private void changeShoppingBagsCallback(ActionHandlerOutcome outcome)
		{
			// Only Success and Offline act; any other outcome leaves the screen as is. Offline
			// sets the flag and hands moveForward to the alert.
			if (outcome == ActionHandlerOutcome.Success) {
				moveForward();
			}
			else if (outcome == ActionHandlerOutcome.Offline) {
				LastActionWasOffline = true;
				SmartPopup.Instance.Alert(new ScanItemsOfflineSmartException(), null, moveForward);
			}
		}

		private void moveForward()
		{
			if (isEditMode)
			{
				finishEditingOrder();
			}
			else
			{
				SmartResolver.GetInstance<IKnownItemsNavigator>().NavigateForward();
			}
		}

		private void ExecuteOrderSyncActionHandler()
		{
			var order = GetSmartOrder();
			var handler = SmartResolver.GetInstance<IOrderSyncActionHandler>();
			handler.Initialize(order, GetShopper(), GetDevice(), orderSyncFinished);
			ExecuteActionHandlerAsync(handler, true, orderSyncFinished);
		}

		private Boolean shouldShowOfflineItemErrors() {
			SmartOrder order = GetSmartOrder();
			return order != null && order.itemErrors != null && order.itemErrors.Count > 0;
		}

		/// <summary>
		/// A successful sync clears the offline flag. If the order then has item errors, they are
		/// split into the online item errors inspector with shouldMoveForeward false, and that
		/// screen opens instead of moving forward. A failed sync sets the flag and still moves
		/// forward.
		/// </summary>
		private void orderSyncFinished(ActionHandlerOutcome outcome) {
			if (outcome == ActionHandlerOutcome.Success) {
				LastActionWasOffline = false;
				if (shouldShowOfflineItemErrors()) {
					var itemErrors = GetSmartOrder().itemErrors;
					var offlineItemErrorsModelInspector = SmartResolver.GetInstance<IOnlineItemErrorsMobelInspector>();
					offlineItemErrorsModelInspector.split(itemErrors);
					offlineItemErrorsModelInspector.shouldMoveForeward = false;
					SmartNavigator.Instance.Navigate<OnlineItemErrorsViewModel>();
					return;
				}
			}
			else {
				LastActionWasOffline = true;
			}
			moveForward();
		}

		public void AddItem(ScannedShoppingBag shoppingBag)
		{
			byobModelInspector.addBag(shoppingBag);
		}

		public void RemoveItem(ScannedShoppingBag shoppingBag)
		{
			byobModelInspector.removeBag(shoppingBag);
		}

		public void addQuantityFromSpinner(ScannedShoppingBag selectedItem, int qty)
        {
            byobModelInspector.updateQuantity(selectedItem, qty);
		}

		/// <summary>
		/// True when the current quantity differs from the original, for example 3 against 2.
		/// </summary>
		public bool checkIfBagQuantityChanged(ScannedShoppingBag bag)
        {
            return bag.quantity != bag.originalQuantity;
        }

		/// <summary>
		/// Rounds to two decimals and formats with the current culture, so 12.3456 shows as 12.35
		/// under en-US. The setter parses with the current culture and throws on non-numeric text.
		/// </summary>
		public string Price
		{
			get
			{
				return Math.Round(_price, 2).ToString() ?? "";
			}
			set
			{
				_price = Double.Parse(value);
				RaisePropertyChanged(() => Price);
			}
		}

		public string TotalGrossPrice
		{
			get
			{
				return Math.Round(_totalGrossPrice, 2).ToString() ?? "";
			}
			set
			{
				_totalGrossPrice = Double.Parse(value);
				RaisePropertyChanged(() => TotalGrossPrice);
			}
		}

		public double TotalReductionPrice
		{
			get
			{
				return _totalReductionPrice;
			}
			set
			{
				_totalReductionPrice = value;
				RaisePropertyChanged(() => TotalReductionPrice);
			}
		}

		/// <summary>
		/// Reads edit mode live, not the value captured in OnViewCreate.
		/// </summary>
		public override List<MenuComponent> getMenuComponents()
		{
		    return SmartResolver.GetInstance<IEditModeModelInspector>().isEditMode ? editModeComponents : orderExistsComponents;
		}
	}
}
