/*
 * Data source contract returning the list of OrderFilter entries for an order filter view.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IOrderFilterViewDataSource
    {
        List<OrderFilter> GetFilters();
    }
}
