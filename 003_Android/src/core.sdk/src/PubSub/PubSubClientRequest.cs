/*
 * Request payload that identifies a target device and an order by their ids.
 */
namespace Shared {

    public class PubSubClientRequest {
        public long deviceId { get; set; }
        public long orderId { get; set; }
    }

}
