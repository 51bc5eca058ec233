/*
 * Drives the admin store selection screen. On start it may fetch the operator's store activities.
 * When the fetch reports a single store, that store is selected automatically. Selecting a store
 * copies its name, id, ordering flag and configuration into the selected-store inspector, then
 * opens the order list. Filtering is delegated to the store activity inspector.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared {
	public class  AdminStoreSelectionViewModel : AdminMenuViewModel {
        private ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;
        private IGetStoreActivetiesActionHandler getStoreActivetiesActionHandler;
        
        public IStoreActivityModelInspector storeActivityModelInspector { get; private set; }

        public override void OnViewCreate() {
            base.OnViewCreate();
            storeActivityModelInspector = SmartResolver.GetInstance<IStoreActivityModelInspector>();
            selectedStoreActivityModelInspector = SmartResolver.GetInstance<ISelectedStoreActivityModelInspector>();
        }

        /// <summary>
        /// The fetch is silent when stores are already loaded. It runs only if
        /// shouldInvokeGetStores is set, and the flag is then set to true again. As a result,
        /// clearing it elsewhere skips exactly one fetch.
        /// </summary>
        public override void OnViewStart() {
            base.OnViewStart();
            bool silent = false;
            if(storeActivityModelInspector.HasStores()){
                silent = true;
            }
            if(storeActivityModelInspector.shouldInvokeGetStores){
                ExcecuteGetStoreActivetiesCommandHandler(silent, silent);
            }
            storeActivityModelInspector.shouldInvokeGetStores = true;
        }

        public string GetSearchTerm() {
            return storeActivityModelInspector.getSearchTerm();
        }

        public void GoBack() {
            getStoreActivetiesActionHandler?.Cancel();
            SmartResolver.GetInstance<IAdminNavigatior>().ExitAdmin();
        }

        /// <summary>
        /// The cast on GetOpertorId requires an operator id to be present. If the value is null,
        /// the cast throws InvalidOperationException.
        /// </summary>
        private void ExcecuteGetStoreActivetiesCommandHandler(bool background, bool silent) {
            getStoreActivetiesActionHandler = SmartResolver.GetInstance<IGetStoreActivetiesActionHandler>();
            IUserLifecycleManager userLifeCycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            getStoreActivetiesActionHandler.Initialize((long)userLifeCycleManager.GetOpertorId(), silent, true);
            ExecuteActionHandlerAsync(getStoreActivetiesActionHandler, !silent && !background, getStoreActivitiesCallback);
        }

        public void Refresh() {
            ExcecuteGetStoreActivetiesCommandHandler(true, false);
        }

        /// <summary>
        /// The getter always returns an empty string. The stored term is available through
        /// GetSearchTerm.
        /// </summary>
        public string SearchString
        {
            get
            {
                return "";
            }
            set
            {
                storeActivityModelInspector.Filter(value);
            }
        }

        /// <summary>
        /// Initialize runs before the fields are set, so nothing from a previously selected store
        /// is carried over.
        /// </summary>
        public void storeSelected(StoreActivity storeActivity) {
            getStoreActivetiesActionHandler?.Cancel();
            selectedStoreActivityModelInspector.Initialize();
            selectedStoreActivityModelInspector.StoreName = storeActivity.store.name;
            selectedStoreActivityModelInspector.StoreId = storeActivity.store.id;
            selectedStoreActivityModelInspector.IsOrderingInActive = storeActivity.store.isOrderingInactive;
            selectedStoreActivityModelInspector.SetSelectedBUConfiguration(storeActivity.store.configuration);
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        /// <summary>
        /// Clears the handler reference first. Only the single-store outcome auto-selects, and it
        /// uses the first loaded activity.
        /// </summary>
        public void getStoreActivitiesCallback(ActionHandlerOutcome outcome){
            getStoreActivetiesActionHandler = null;
            if(outcome != ActionHandlerOutcome.GetStoreActivitySingleStore) return;
            StoreActivity storeActivity = SmartResolver.GetInstance<IStoreActivityModelInspector>().StoreActivities[0];
            storeSelected(storeActivity);
        }

        public override List<MenuComponent> getMenuComponents(){
            return adminStoreSelectionComponents;
        }
    }
}
