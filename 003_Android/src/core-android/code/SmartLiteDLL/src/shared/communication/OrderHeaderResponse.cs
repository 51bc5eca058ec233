/*
 * Response body that carries a list of order header contracts.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared {
    public class OrderHeaderResponse: BaseResponse {
        public List<OrderHeaderTypeContract> orders { get; set; }
    }
}
