/*
 * Drives the admin order list for the selected store. On creation it resolves the order list and
 * selected-store inspectors and applies default filters. On each start, and on refresh or
 * cart-filter changes, it runs the order list action handler for the store and optional cart
 * barcode. It also navigates to cart scanning, order details, store selection or sign-out. The
 * running handler is kept in a field only while it executes, so leaving the screen or picking an
 * order can cancel it.
 */
using System.Collections.Generic;
using System;
namespace Shared {
    public class AdminOrderListViewModel : AdminMenuViewModel {
        /// <summary>
        /// Non-null only while a fetch is running. The completion callback clears it.
        /// </summary>
        private IOrderListActionHandler getOrderListActionHandler;
        public IOrderListModelInspector orderListModelInspector { get; private set; }
        public ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;

        public string SearchString {
            get {
                return orderListModelInspector.getSearchTerm();
            }
            set {
                orderListModelInspector.Filter(value);
            }
        }

        /// <summary>
        /// The store name is shown only when more than one store activity is loaded. Otherwise it
        /// is empty.
        /// </summary>
        public string StoreName { 
            get {
                if(SmartResolver.GetInstance<IStoreActivityModelInspector>().StoreActivities.Count > 1){
                    return selectedStoreActivityModelInspector.StoreName;
                }
                return  ""; 
            }
        }  

        public override void OnViewCreate() {
            base.OnViewCreate();
            orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
            selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
            InitializeOrderFilters();
        }

        /// <summary>
        /// A cart barcode that is set but not yet applied turns the cart filter on, and the list is
        /// loaded with full feedback. If orders are already shown, the reload runs as background
        /// and silent.
        /// </summary>
        public override void OnViewStart() {
            base.OnViewStart();
            bool silent = false;
            if(!orderListModelInspector.isCartFilterSelected && !string.IsNullOrEmpty(orderListModelInspector.cartBarcode)){
                orderListModelInspector.isCartFilterSelected = true;
            } else if(orderListModelInspector.Orders?.Count > 0){
                silent = true;
            }
            ExcecuteGetOrderListActionHandler(silent, silent);
        }

        public void Refresh(Action completion){
            ExcecuteGetOrderListActionHandler(true, false, completion);
        }
    
        public void ScanCartButtonClicked() {
            if (orderListModelInspector.isCartFilterSelected) {
                orderListModelInspector.cartBarcode = null;
                orderListModelInspector.isCartFilterSelected = false;
                ExcecuteGetOrderListActionHandler(false, false);
            } else {
                GoScanCart();
            }
        }

        /// <summary>
        /// ExecuteActionHandlerAsync receives true as its second argument only when both background
        /// and silent are false. After a failed fetch with the cart filter active, the cart filter
        /// is dropped, so the next load is unfiltered.
        /// </summary>
        private void ExcecuteGetOrderListActionHandler(bool background, bool silent, Action completion = null){
            getOrderListActionHandler = SmartResolver.GetInstance<IOrderListActionHandler>();
            getOrderListActionHandler.Initialize(selectedStoreActivityModelInspector.StoreId, orderListModelInspector.cartBarcode, silent);
            ExecuteActionHandlerAsync(getOrderListActionHandler, !background && !silent, (outcome) => {
                if(orderListModelInspector.isCartFilterSelected && outcome != ActionHandlerOutcome.GetOrderListOk){
                    orderListModelInspector.cartBarcode = null;
                    orderListModelInspector.isCartFilterSelected = false;
                }
                completion?.Invoke();
                getOrderListActionHandler = null;
            });
        }

        private void GoScanCart(){
            SmartNavigator.Instance.Navigate<AdminScanCartViewModel>();
        }

        /// <summary>
        /// Counts are pushed into the store activities before the order list is cleared. Clearing
        /// first would leave syncStoreWithOrderHeaders with no orders, so it would return early.
        /// The user then goes to store selection if several stores exist, or signs out otherwise.
        /// </summary>
        public void GoBack() {
            getOrderListActionHandler?.Cancel();
            syncStoreWithOrderHeaders();
            orderListModelInspector.Clear();
            if(SmartResolver.GetInstance<IStoreActivityModelInspector>().HasMultipleStores()){
                SmartNavigator.Instance.Navigate<AdminStoreSelectionViewModel>();
            } else {
                GoAdminSignOut();
            }
        }

        /// <summary>
        /// Default filters from the data source are applied only when the user has not already
        /// chosen a filter option.
        /// </summary>
        private void InitializeOrderFilters() {
            if(orderListModelInspector.isFilterOptionSelected){
                return;
            }
            IOrderFilterViewDataSource orderFilterViewDataSource = SmartResolver.GetInstance<IOrderFilterViewDataSource>();
            orderListModelInspector.Filter(orderFilterViewDataSource.GetFilters());
        }

        public void orderSelected(OrderHeaderType order) {
            updateSelectedModelInspector(order);
        }

        public override List<MenuComponent> getMenuComponents(){
            return adminOrderListComponents;
        }

        /// <summary>
        /// Cancels any running fetch, resets the selected-order inspector, and opens the chosen
        /// order on its status tab.
        /// </summary>
        private void updateSelectedModelInspector(OrderHeaderType order) {
            getOrderListActionHandler?.Cancel();
            ISelectedOrderHeaderModelInspector modelInspector = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();
            modelInspector.Initialize();
            modelInspector.OrderId = order.id;
            modelInspector.selectedTab = AdminOrderDetailsIndex.Status;
            SmartNavigator.Instance.Navigate<AdminOrderPageViewModel>();
        }
    }
}
