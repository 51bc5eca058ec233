/*
 * Order request that carries the id of the bundle to delete; the id is fixed at construction.
 */
namespace Shared
{
    public class DeleteBundleRequest : BaseOrderRequest
    {
        public long bundleId
        {
            get; private set;
        }

        public DeleteBundleRequest( long bundleId)
        {
            this.bundleId = bundleId;
		}
    }
}
