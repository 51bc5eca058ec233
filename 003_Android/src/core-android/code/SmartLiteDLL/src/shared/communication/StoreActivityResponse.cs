/*
 * Response body that carries a list of store activity contracts.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared {
    public class StoreActivityResponse: BaseResponse {
        public List<StoreActivityContract> storeActivities { get; set; }
    }
}
