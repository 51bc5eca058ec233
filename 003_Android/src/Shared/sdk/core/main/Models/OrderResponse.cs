using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared
{
    /// <summary>
    /// Server reply to an order request; itemErrors lists the items left out of the order.
    /// </summary>
    public class OrderResponse : BaseResponse
    {
        /// <summary>
        /// The order after the request was applied
        /// </summary>
        public SmartOrderContract order { get; set; }

        /// <summary>
        /// Items that could not be added to the order
        /// </summary>
        public List<ItemErrorContract> itemErrors { get; set; }
    }
}
