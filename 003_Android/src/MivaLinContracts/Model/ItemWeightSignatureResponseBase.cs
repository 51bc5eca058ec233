/*
 * Generic response base over the header contract type, carrying THeader entries and linked-item
 * contracts.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared {
    public class ItemWeightSignatureResponseBase<THeader> : BaseResponse
        where THeader : ItemWeightSignatureHeaderContract {
        public List<THeader> itemWeightSignatureTypes { get; set; }
        public List<LinkedItemContract> linkedItems;
    }

}
