/*
 * Action handler contract whose initialize takes a callback that receives a list of Store objects.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IGetAllStoresActionHandler : IActionHandlerBase
    {
        void initialize(System.Action<List<Store>> callback);
    }
}
