/*
 * Order response that also carries a list of linked item contracts.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared
{
    public class AddScannedItemResponse : OrderResponse
    {
        public List<LinkedItemContract> linkedItems;
    }
}
