/*
 * Holds a list of order headers for a view and derives a filtered list from two stacked filters:
 * checked status filters and typed search text matched against order ids. Setting Orders reapplies
 * both. The FilteredOrderes setter raises change notices for itself and OrderCount and sets the
 * empty-list message. A search narrows the current filtered list as long as the new text extends
 * the old one, and otherwise rebuilds from the status filter first. SyncOrderHeadersWithOrder
 * swaps a fresh header into both lists, and Clear, OnSaveState and OnRestoreState handle the same
 * fields in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.MivaLin.Contracts.Model;
using Newtonsoft.Json.Converters;

namespace Shared {
    public class OrderListModelInspector : BaseLifecycleModelInspector, IOrderListModelInspector {
        private List<OrderHeaderType> _orders = new List<OrderHeaderType>();
        public List<OrderHeaderType> Orders {
            get { 
                return _orders; 
            }
            set {
                _orders = value;
                // Filtering runs before the notice, so listeners of Orders already see a matching
                // FilteredOrderes.
                filterOrders();
                RaisePropertyChanged(() => Orders);
            }
        }

        private string _emptyListString = "";
        public string emptyListString {
            get { 
                return _emptyListString; 
            }
            set {
                _emptyListString = value;
                RaisePropertyChanged(() => emptyListString);
            }
        }

        private List<OrderHeaderType> _filteredOrders = new List<OrderHeaderType>();
        public List<OrderHeaderType> FilteredOrderes {
            get { 
                return _filteredOrders; 
            }
            set {
                _filteredOrders = value;
                RaisePropertyChanged(() => FilteredOrderes);
                RaisePropertyChanged(() => OrderCount);
                // Any list with zero entries, whether from empty Orders or from filters, gets the
                // localized "no orders" message.
                emptyListString = value.Count == 0 ? LanguageUtils.LocalizedString("noOrdersFound") : "";
            }
        }

        private List<OrderFilter> _filterList = new List<OrderFilter>();
        public List<OrderFilter> FilterList {
            get {
                return _filterList;
            }
            set {
                _filterList = value;
                RaisePropertyChanged(() => FilterList);
            }
        }

        private string filterText = "";
        public void Filter(string filterBy) {
            // If the new text does not extend the previous one, for example "9" after "12",
            // narrowing the current result would miss orders. The status filter therefore rebuilds
            // from all Orders first. For "123" after "12", the existing result is just narrowed
            // further.
            if (!filterBy.StartsWith(filterText, StringComparison.Ordinal)) {
                Filter(_filterList);
            }
            filterText = filterBy;
            if (string.IsNullOrEmpty(filterBy)){
                return;
            }else{
                // Substring match on the id text, so "12" keeps ids 12, 112 and 1203.
                FilteredOrderes = FilteredOrderes.Where(sa => sa.id.ToString().Contains(filterBy.ToLower())).ToList();
            }
        }

        public string getSearchTerm(){
            return filterText;
        }

        public void Filter(List<OrderFilter> orderFilters) {
            // Stored so later Orders changes and search edits can reapply the same status
            // selection.
            _filterList = orderFilters; 
            List<OrderFilterStatus> selectedStatusList = new List<OrderFilterStatus>();
            foreach (OrderFilter orderFilter in orderFilters) {
                if (orderFilter.IsChecked) {
                    selectedStatusList.Add(orderFilter.Status);
                }
            }

            // True only for a partial selection: with 2 of 5 checked it is true, with 0 or 5
            // checked it is false.
            isFilterOptionSelected = selectedStatusList.Count > 0 && selectedStatusList.Count < orderFilters.Count;

            // No checked status means no restriction, and FilteredOrderes then refers to the same
            // list instance as Orders.
            if(selectedStatusList.Count == 0){
                FilteredOrderes = Orders;
                return;
            }

            List<OrderHeaderType> tempList = new List<OrderHeaderType>();
            foreach (OrderHeaderType order in Orders) {
                if(selectedStatusList.Contains(order.GetFilterStatus())){
                    tempList.Add(order);
                }
            }
            FilteredOrderes = tempList;
        }

        /// <summary>
        /// When the filters hide something, every shown header is counted. Otherwise only active
        /// headers are counted. With 10 orders of which 7 are active, the unfiltered count is 7;
        /// after filtering down to 4, it is 4.
        /// </summary>
        public int OrderCount {
            get {
                if(IsFiltered)
                    return FilteredOrderes.Count;
                int count = 0;
                foreach (OrderHeaderType order in FilteredOrderes) {
                    if(order.isActive){
                        count++;
                    }
                }
                return count;
            }
        }
        private bool _isFilterOptionSelected = false;
        public bool isFilterOptionSelected{
            get {
                return _isFilterOptionSelected;
            }
            set {
                _isFilterOptionSelected = value;
                RaisePropertyChanged(() => isFilterOptionSelected);
            }
        }
        private bool _isCartFilterSelected = false;
        public bool isCartFilterSelected {
            get {
                return _isCartFilterSelected;
            }
            set {
                _isCartFilterSelected = value;
                RaisePropertyChanged(() => isCartFilterSelected);
            }
        }
        public string cartBarcode { get; set; } = null;

        public bool IsFiltered {
            get {
                // Decided by count alone, so a filter that happens to match every order counts as
                // not filtered.
                return !(Orders.Count == FilteredOrderes.Count);
            }
        }

        private void filterOrders() {
            Filter(_filterList);
            // With empty search text, Contains("") keeps every entry, so only the status filter
            // applies.
            FilteredOrderes = FilteredOrderes.Where(sa => sa.id.ToString().Contains(filterText.ToLower())).ToList();
        }

        public void SyncOrderHeadersWithOrder(SmartOrder order) {
            List<OrderHeaderType> headers = Orders;
            if((headers == null) || (headers.Count == 0)) {
                return; 
            }
            if(order != null && headers != null && headers.Count > 0){
                long orderId = order.id;
                for (int i = 0; i < headers.Count; i++)
                {
                  if(headers[i].id == orderId){
                      // Replaces the first header with the same id in place, keeping list
                      // positions. No change notice is raised and the filters are not rerun.
                      headers[i] = new OrderHeaderType(order);
                      break;
                  }
                }

                // This may be the same instance as Orders when no status is checked; the second
                // pass then just replaces the already-swapped entry again.
                List<OrderHeaderType> filteredHeaders = FilteredOrderes;
                if(filteredHeaders != null && filteredHeaders.Count > 0){
                    orderId = order.id;
                    for (int i = 0; i < filteredHeaders.Count; i++)
                    {
                      if(filteredHeaders[i].id == orderId){
                          filteredHeaders[i] = new OrderHeaderType(order);
                          break;
                      }
                    }
                }
            } 
        }

        public override void Clear() {
            // Backing fields are reset directly, so no change notices fire and no filtering runs.
            base.Clear();
            _orders = new List<OrderHeaderType>();
            _emptyListString = "";
            _filteredOrders = new List<OrderHeaderType>();
            filterText = "";
            _filterList = new List<OrderFilter>();
            _isFilterOptionSelected = false;
            _isCartFilterSelected = false;
            cartBarcode = null;
        }

        protected override void OnSaveState(ISerializer serializer, int flags) {
            // The write order is the read order in OnRestoreState; changing one without the other
            // misaligns every following field.
            serializer.WriteSerializableList(_orders, flags);
            serializer.WriteString(_emptyListString);
            serializer.WriteSerializableList(_filteredOrders, flags);
            serializer.WriteString(filterText);
            serializer.WriteSerializableList(_filterList, flags);
            serializer.WriteBoolean(_isFilterOptionSelected);
            serializer.WriteBoolean(_isCartFilterSelected);
            serializer.WriteString(cartBarcode);
         }

        protected override void OnRestoreState(IDeserializer deserializer) {
            _orders =  deserializer.ReadDeserializableList<OrderHeaderType>();
            _emptyListString = deserializer.ReadString();
            // The saved filtered list is restored as stored and not recomputed from the restored
            // orders and filters.
            _filteredOrders = deserializer.ReadDeserializableList<OrderHeaderType>();
            filterText = deserializer.ReadString();
            _filterList = deserializer.ReadDeserializableList<OrderFilter>();
            _isFilterOptionSelected = deserializer.ReadBoolean();
            _isCartFilterSelected = deserializer.ReadBoolean();
            cartBarcode = deserializer.ReadString();
        }
    }
}
