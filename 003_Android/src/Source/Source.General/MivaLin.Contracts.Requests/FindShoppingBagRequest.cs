/*
 * Looks up shopping bags for one store, identified by storeId.
 */
namespace Shared.MivaLin.Contracts.Requests
{
    public class FindShoppingBagRequest
    {
        public long storeId { get; set; }

        public FindShoppingBagRequest(long storeId)
        {
            this.storeId = storeId;
        }
    }
}
