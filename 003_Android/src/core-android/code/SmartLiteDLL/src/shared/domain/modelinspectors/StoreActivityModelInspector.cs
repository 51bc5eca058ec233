/*
 * Holds the store activities loaded for the admin screens, together with a filtered view of them
 * and the search term that produced it. Setting the full list also resets the filtered view, and
 * both setters raise property-change notifications. Filter narrows the view by store name.
 * syncStoreWithOrderHeaders writes an open-order count into one store's activity. The two lists
 * and the search term are saved and restored together so the view survives a state round trip.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.MivaLin.Contracts.Model;

namespace Shared {
    public class StoreActivityModelInspector : BaseLifecycleModelInspector, IStoreActivityModelInspector {
        public bool shouldInvokeGetStores { get; set;}

        /// <summary>
        /// Backing list. Clear and OnRestoreState assign it directly, so no change notification is
        /// raised there.
        /// </summary>
        private List<StoreActivity> _storeActivities = new List<StoreActivity>();
        public List<StoreActivity> StoreActivities {
            get { 
                return _storeActivities; 
            }
            // Any new list also becomes the filtered view, so a filter applied earlier is dropped
            // on reassignment.
            set {
                _storeActivities = value;
                FilteredStoreActivities = value;
                RaisePropertyChanged(() => StoreActivities);
            }
        }

        private List<StoreActivity> _filteredStoreActivities = new List<StoreActivity>();
        public List<StoreActivity> FilteredStoreActivities {
            get { 
                return _filteredStoreActivities; 
            }
            set {
                _filteredStoreActivities = value;
                RaisePropertyChanged(() => FilteredStoreActivities);
            }
        }

        private string _searchTerm = "";

        /// <summary>
        /// A null term is stored as an empty string. A non-empty term keeps activities whose store
        /// name contains it, ignoring case via ToLower. For example, "ber" keeps "Berlin" and drops
        /// "Munich". An empty term restores the full list.
        /// </summary>
        public void Filter(string filterBy) {
            _searchTerm = filterBy ?? "";
            if(string.IsNullOrEmpty(filterBy)){
                FilteredStoreActivities = StoreActivities;
            } else {
                List<StoreActivity> orderedList = StoreActivities;
                FilteredStoreActivities = orderedList.Where(sa => sa.store.name.ToLower().Contains(filterBy.ToLower())).ToList();
            }
        }

        public string getSearchTerm(){
            return _searchTerm;
        }

        public bool HasStores() {
            return _storeActivities != null && _storeActivities.Count > 0;
        }

        /// <summary>
        /// True only when more than one activity is loaded.
        /// </summary>
        public bool HasMultipleStores() {
            return HasStores() && _storeActivities.Count > 1;
        }

        /// <summary>
        /// Does nothing when no activities are loaded or none matches storeId.
        /// </summary>
        public void syncStoreWithOrderHeaders(long storeId, List<OrderHeaderType> orderHeaders) {
            if((_storeActivities == null) || (_storeActivities.Count == 0)) {
                return; 
            }
            
            StoreActivity storeActivity = _storeActivities.Find(sa => sa.store.id == storeId);
            
            if(storeActivity != null){
                int orderCount = 0;
                // Only Active, Locked, Pending and Validated orders count. With statuses Active,
                // Pending and any other status, the counter becomes 2.
                foreach (OrderHeaderType order in orderHeaders)
                {
                    switch(order.status){
                        case OrderStatus.Active:
                        case OrderStatus.Locked:
                        case OrderStatus.Pending:
                        case OrderStatus.Validated:
                            orderCount++;
                            break;
                        default:
                            break;
                    }
                }
                storeActivity.orderCounter = new OrderCounter(orderCount);
                // Reassigning the same list raises the change notification so bound views show the
                // new counter. It also resets the filtered view to the full list.
                StoreActivities = _storeActivities;
            }
        }

        public override void Clear() {
            base.Clear();
            _filteredStoreActivities = new List<StoreActivity>();
            _storeActivities = new List<StoreActivity>();
            _searchTerm = "";
        }

        /// <summary>
        /// The write order here must match the read order in OnRestoreState: full list, filtered
        /// list, then search term.
        /// </summary>
        protected override void OnSaveState(ISerializer serializer, int flags) {
            serializer.WriteSerializableList(_storeActivities, flags);
            serializer.WriteSerializableList(_filteredStoreActivities, flags);
            serializer.WriteString(_searchTerm);
         }

        protected override void OnRestoreState(IDeserializer deserializer) {
            _storeActivities =  deserializer.ReadDeserializableList<StoreActivity>();
            _filteredStoreActivities = deserializer.ReadDeserializableList<StoreActivity>();
            _searchTerm = deserializer.ReadString();
        }
    }
}
