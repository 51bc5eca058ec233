/*
 * View model for choosing a store from a searchable list. The list lives in the store selection
 * model inspector. The inspector is initialized when the view is created, and stores are fetched
 * on start only if the list is null or empty, so a restored list is reused. Selecting a store
 * writes its id, name and configuration to the inspector, then moves the flow forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using com.mivalin.Sampling.core.Contract;
using MivaLin;
using Shared;

namespace com.mivalin.Sampling.core
{
    public class SamplingStoreSelectionViewModel : AdminMenuViewModel
    {
        /// <summary>
        /// Field initializer, so this inspector is resolved once per view model. storeSelected
        /// resolves it again locally.
        /// </summary>
        IStoreSelectionModelInspector storeSelectionModelInspector = SmartResolver.GetInstance<IStoreSelectionModelInspector>();

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            storeSelectionModelInspector.Initialize();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            if (storeSelectionModelInspector.Stores == null || storeSelectionModelInspector.Stores.Count == 0)
            {
                executeGetAllStoresActionHandler();
            }
        }

        void executeGetAllStoresActionHandler()
        {
            var actionHandler = SmartResolver.GetInstance<IGetAllStoresActionHandler>();
            // The callback replaces the whole store list and then sets ItemsChanged, which only
            // raises a change notification for the view.
            actionHandler.initialize((List<Store> stores) =>
            {
                storeSelectionModelInspector.Stores = stores;
                ItemsChanged = true;
            });

            ExecuteActionHandlerAsync(actionHandler, true);
        }

        public void goBack()
        {
            SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().NavigateBack();
        }

        /// <summary>
        /// Matches by case-insensitive substring of the store name, so "mar" matches "Market" and
        /// an empty text matches every store. The result is a new list.
        /// </summary>
        public List<Store> searchStore(string text)
        {
            List<Store> stores = new List<Store>();
            foreach (var store in storeSelectionModelInspector.Stores)
            {
                if (store.name.Contains(text, StringComparison.OrdinalIgnoreCase))
                {
                    stores.Add(store);
                }
            }
            return stores;
        }
        public void storeSelected(Store store)
        {
            var storeSelectionModelInspector = SmartResolver.GetInstance<IStoreSelectionModelInspector>();
            // Selection state is written before NavigateForeward, so the next view reads the new
            // store.
            storeSelectionModelInspector.selectedStoreId = store.id;
            storeSelectionModelInspector.selectedStoreName = store.name;
            storeSelectionModelInspector.SetSelectedBUConfiguration(store.configuration);

            SmartResolver.GetInstance<ISamplingStoreSelectionNavigator>().NavigateForeward();
        }
        public override List<MenuComponent> getMenuComponents() => adminComponents;

        public List<Store> getStores() => storeSelectionModelInspector.Stores;
        /// <summary>
        /// The getter always returns false; the setter ignores the value and only raises
        /// PropertyChanged, acting as a refresh signal.
        /// </summary>
        public bool ItemsChanged
        {
            get => false;
            set => RaisePropertyChanged(() => ItemsChanged);
        }
    }
}
