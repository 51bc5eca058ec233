/*
 * Holds the list of past orders as lifecycle-managed model state.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IHistoricalOrdersModelInspector : IBaseLifecycleModelInspector
    {
        List<SmartOrder> HistoricalOrders { get; set; }
    }
}
