/*
 * Holds the store list, the selected store's name and id, and its BU configuration, with a way to
 * clear the selection.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IStoreSelectionModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<Store> Stores { get; set; }

        string selectedStoreName { get; set; }

        long selectedStoreId { get; set; }

        void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration);

        SmartBUConfiguration GetSelectedBUConfiguration();

        void ClearSelectedStore();
    }
}
