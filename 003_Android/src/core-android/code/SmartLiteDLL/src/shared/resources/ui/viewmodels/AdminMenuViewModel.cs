/*
 * Base for the admin screens. It supplies three menu layouts, navigation to orders, waves,
 * sampling, store selection and settings, and the manager-approval, change-password and
 * scanner-switch actions. Before moving between orders and store selection, it first copies the
 * current order into the order headers, then turns those headers into an open-order count on the
 * selected store activity. ReOrderMenu narrows a requested component list by the user's roles and
 * by app state. Services are resolved from SmartResolver on each call rather than held in fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared {
    public abstract class AdminMenuViewModel : MenuViewModel {
        /// <summary>
        /// Layout returned by the store selection screen.
        /// </summary>
        protected readonly List<MenuComponent> adminStoreSelectionComponents = new List<MenuComponent> {
            MenuComponent.AdminHeader,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Sampling,
            MenuComponent.ChangeServer,
            MenuComponent.ChangeServer,
            MenuComponent.ChangePassword,
            MenuComponent.SwitchScanner,
            MenuComponent.ManagerApproval
        };

        protected readonly List<MenuComponent> adminComponents = new List<MenuComponent> {
            MenuComponent.AdminHeader,
            MenuComponent.AdminStoreSelection,
            MenuComponent.AdminOrders,
            MenuComponent.AdminWaves,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Sampling,
            MenuComponent.ChangeServer,
            MenuComponent.ChangeServer,
            MenuComponent.ChangePassword,
            MenuComponent.SwitchScanner
        };

        /// <summary>
        /// Layout returned by the order list screen. It differs from adminComponents only by the
        /// trailing ManagerApproval.
        /// </summary>
        protected readonly List<MenuComponent> adminOrderListComponents = new List<MenuComponent> {
            MenuComponent.AdminHeader,
            MenuComponent.AdminStoreSelection,
            MenuComponent.AdminOrders,
            MenuComponent.AdminWaves,
            MenuComponent.Language,
            MenuComponent.Currency,
            MenuComponent.Sampling,
            MenuComponent.ChangeServer,
            MenuComponent.ChangeServer,
            MenuComponent.ChangePassword,
            MenuComponent.SwitchScanner,
            MenuComponent.ManagerApproval
        };

        /// <summary>
        /// Headers are synced before the operator state is reset and the view changes. The sampling
        /// manager is called through ?. so a missing registration is tolerated, but the operator
        /// box inspector and transaction manager must be registered.
        /// </summary>
        public void GoOrders() {
            SyncOrderHeadersWithOrder();
            SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        public void GoWaves() {
            SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
            SmartResolver.GetInstance<IOperatorBoxModelInspector>().Clear();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();
            // The wave list inspector is initialized before navigation so the wave screen starts
            // from fresh state.
            SmartResolver.GetInstance<IOperatorBoxListModelInspector>().Initialize();
            SmartNavigator.Instance.Navigate<OperatorBoxListViewModel>();
        }

        /// <summary>
        /// Resets and then reinitializes sampling before showing its first view. Does nothing if no
        /// sampling manager or navigator is registered.
        /// </summary>
        public void GoSampling() {
            ISamplingLifecycleManager manager = SmartResolver.GetInstance<ISamplingLifecycleManager>();
            manager?.Reset();
            manager?.Initialize();
            SmartResolver.GetInstance<ISamplingNavigator>()?.NavigateToInitialView();
        }

        /// <summary>
        /// The order matters. Headers are first updated from the current order, so the open-order
        /// count then computed for the selected store reflects the latest statuses.
        /// </summary>
        public void GoStoreSelection(){
            SyncOrderHeadersWithOrder();
            syncStoreWithOrderHeaders();
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateToInitialView();
        }

        public void GoChangeServer(){
            SmartResolver.GetInstance<ISamplingLifecycleManager>()?.Reset();
            SmartNavigator.Instance.Navigate<SettingsViewModel>();
        }

        /// <summary>
        /// Returns early when no store activities are loaded, no store is selected, or the order
        /// list is empty. The selected store's count is updated only when all three are present.
        /// </summary>
        protected void syncStoreWithOrderHeaders() {
            IStoreActivityModelInspector storeActivitiesModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            if((storeActivitiesModelInspector.StoreActivities == null) || (storeActivitiesModelInspector.StoreActivities.Count == 0)) {
                return; 
            }
            ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
            if(!selectedStoreActivityModelInspector.IsStoreSelected()){
                return;
            }
            IOrderListModelInspector orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
            if((orderListModelInspector.Orders == null) || (orderListModelInspector.Orders.Count == 0)) {
                return;
            }
            storeActivitiesModelInspector.syncStoreWithOrderHeaders(selectedStoreActivityModelInspector.StoreId, orderListModelInspector.Orders);
        }

        /// <summary>
        /// Only admins and samplers sync. The call is skipped when the order list is empty or there
        /// is no current SmartOrder.
        /// </summary>
        public void SyncOrderHeadersWithOrder() {
            IUserLifecycleManager userLifeCycleManager = GetUserLifecycleManager();
            if(userLifeCycleManager.IsAdmin() || userLifeCycleManager.IsSampler()) {
                IOrderListModelInspector orderListModelInspector = SmartResolver.GetInstance<IOrderListModelInspector>();
                if((orderListModelInspector.Orders == null) || (orderListModelInspector.Orders.Count == 0)) {
                    return;
                }
                SmartOrder order = GetSmartOrder();
                if (order == null)
                    return;
                orderListModelInspector.SyncOrderHeadersWithOrder(order);
            }
        }

        public void showManagerApprovalBarcode(){
            // GetOpertorId is nullable, so when there is no operator id the handler is initialized
            // with 0.
            long userId = SmartResolver.GetInstance<IUserLifecycleManager>().GetOpertorId().GetValueOrDefault();
            executeManagerApprovalActionHandler(userId);
        }

        private void executeManagerApprovalActionHandler(long userId) {
            IManagerApprovalActionHandler actionHandler = SmartResolver.GetInstance<IManagerApprovalActionHandler>();
            actionHandler.initialize(userId);
            // The approval popup is shown only when the handler reports Success.
            ExecuteActionHandlerAsync(actionHandler, true, outcome => {
                if(outcome == ActionHandlerOutcome.Success)
                    SmartPopup.Instance.ShowManagerApprovalPopup(userId, null);
            });
        }

        public void switchScannerComponent(){
            IScannerChooser scannerChooserComponent = SmartResolver.GetInstance<IScannerChooser>();
            // Exits quietly when no scanner chooser is registered. Otherwise it switches the
            // scanner type and then calls Reload.
            if(scannerChooserComponent == null){
                return;
            }
            scannerChooserComponent.changeScannerType();
            Reload();
        }

        public void showChangePasswordUserDialog() {
            SmartPopup.Instance.showChangePasswordDialog(executeChangePassword);
        }

        private void executeChangePassword(ChangePasswordRequest request, Action<bool> completion) {
            IChangePasswordActionHandler actionHandler = SmartResolver.GetInstance<IChangePasswordActionHandler>();
            actionHandler.Inititialize(request);
            // The dialog's completion receives true only for the PasswordChanged outcome. Every
            // other outcome yields false.
            ExecuteActionHandlerAsync(actionHandler, true, outcome => completion?.Invoke(outcome == ActionHandlerOutcome.PasswordChanged));
        }

        /// <summary>
        /// Rebuilds the menu from the requested list, keeping each component only when the user's
        /// role and the app state allow it. Output order follows the checks below, not the input.
        /// For example, adminComponents lists AdminStoreSelection second, but it ends up after
        /// Sampling. Contains is used for each check, so a component listed twice is added at most
        /// once.
        /// </summary>
        public override void ReOrderMenu(List<MenuComponent> newComponnents) {
            IUserLifecycleManager userLifeCycleManager = GetUserLifecycleManager();
            bool isAdmin = userLifeCycleManager.IsAdmin();
            // Admins count as supervisors and as samplers.
            bool isSupervisor = isAdmin || userLifeCycleManager.IsSupervisor();
            bool isSampler = isAdmin || userLifeCycleManager.IsSampler();
            bool isStoreSelected = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>().IsStoreSelected();
            bool hasMultipleCurrencies = SmartResolver.GetInstance<IConfigurationFlag>().supportsMultipleCurrencies();

            List<MenuComponent> tempComponnents = new List<MenuComponent>();
            if(newComponnents.Contains(MenuComponent.AdminHeader)){
                tempComponnents.Add(MenuComponent.AdminHeader);
            }
            // Orders and waves need supervisor rights and a selected store.
            if(newComponnents.Contains(MenuComponent.AdminOrders) && isSupervisor && isStoreSelected) {
                tempComponnents.Add(MenuComponent.AdminOrders);
            }
            if(newComponnents.Contains(MenuComponent.AdminWaves) && isSupervisor && isStoreSelected) {
                tempComponnents.Add(MenuComponent.AdminWaves);
            }
            if(newComponnents.Contains(MenuComponent.Language)){
                tempComponnents.Add(MenuComponent.Language);
            }
            if(newComponnents.Contains(MenuComponent.Currency) && hasMultipleCurrencies){
                tempComponnents.Add(MenuComponent.Currency);
            }
            // Sampling also requires a registered sampling navigator.
            if(newComponnents.Contains(MenuComponent.Sampling) && isSampler && SmartResolver.GetInstance<ISamplingNavigator>() != null){
                tempComponnents.Add(MenuComponent.Sampling);
            }
            bool hasMultipleStores = SmartResolver.GetInstance<IStoreActivityModelInspector>().HasMultipleStores();
            // Store selection is offered only to supervisors when more than one store is loaded.
            // For example, a supervisor with one store and one currency, given adminComponents,
            // gets AdminHeader, AdminOrders, AdminWaves, Language and ChangePassword, plus
            // SwitchScanner if the attribute allows it.
            if(newComponnents.Contains(MenuComponent.AdminStoreSelection) && isSupervisor && hasMultipleStores) {
                tempComponnents.Add(MenuComponent.AdminStoreSelection);
            }
            if(newComponnents.Contains(MenuComponent.ManagerApproval) && isAdmin){
                tempComponnents.Add(MenuComponent.ManagerApproval);
            }
            if(newComponnents.Contains(MenuComponent.ChangeServer) && isAdmin){
                tempComponnents.Add(MenuComponent.ChangeServer);
            }
            if(newComponnents.Contains(MenuComponent.ChangePassword)){
                tempComponnents.Add(MenuComponent.ChangePassword);
            }
            if(newComponnents.Contains(MenuComponent.SwitchScanner)){
                AppConfiguration configuration = AppConfiguration.Instance;
                if(GetUnmutableAttributes().showSwitchScannerMenuComponent){
                    tempComponnents.Add(MenuComponent.SwitchScanner);
                }
            }
            // When nothing survives the filtering, the unfiltered request is passed to the base
            // implementation instead.
            if(tempComponnents.Count > 0){
                setComponnents(tempComponnents);
            } else {
                base.ReOrderMenu(newComponnents);
            }
        }
    }
}
