/*
 * Holds a list of order headers together with a filtered view of it. The view can be filtered by a
 * search string or by a list of filters. It also carries a cart barcode, flags for which filter
 * options are selected, and the text shown for an empty list.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IOrderListModelInspector : IBaseLifecycleModelInspector
    {
        void Filter(string filterBy);

        void Filter(List<OrderFilter> orderFilters);

        List<OrderFilter> FilterList { get; set; }

        List<OrderHeaderType> FilteredOrderes { get; set; }

        bool IsFiltered { get; }

        int OrderCount { get; }

        List<OrderHeaderType> Orders { get; set; }

        void SyncOrderHeadersWithOrder(SmartOrder order);

        string cartBarcode { get; set; }

        string emptyListString { get; set; }

        string getSearchTerm();

        bool isCartFilterSelected { get; set; }

        bool isFilterOptionSelected { get; set; }
    }
}
