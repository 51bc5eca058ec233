/*
 * Selected-store state: its id and name, its business-unit configuration through a getter and
 * setter, whether ordering is inactive, and whether a store is selected.
 */
using System;

namespace Shared
{
    public interface ISelectedStoreActivityModelInspector : IBaseLifecycleModelInspector
    {
        SmartBUConfiguration GetSelectedBUConfiguration();

        bool IsOrderingInActive { get; set; }

        Boolean IsStoreSelected();

        void SetSelectedBUConfiguration(SmartBUConfiguration selectedBUConfiguration);

        long StoreId { get; set; }

        string StoreName { get; set; }
    }
}
