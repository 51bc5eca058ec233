/*
 * Request body that carries the user id for a store activity query.
 */
namespace Shared {
    public class StoreActivityRequest {
        public long userId { get; set; }

        public StoreActivityRequest(long userId)
        {
            this.userId = userId;
        }
    }
}
