/*
 * Holds store activities, a filtered list driven by a search term, and checks on how many stores
 * exist.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IStoreActivityModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        bool shouldInvokeGetStores { get; set; }

        List<StoreActivity> StoreActivities { get; set; }

        /// <summary>
        /// Has only a getter, unlike StoreActivities; Filter is the member that takes a search
        /// term.
        /// </summary>
        List<StoreActivity> FilteredStoreActivities { get; }

        void Filter(string filterBy);

        string getSearchTerm();

        bool HasStores();

        bool HasMultipleStores();

        void syncStoreWithOrderHeaders(long storeId, List<OrderHeaderType> orderHeaders);
        
    }
}
