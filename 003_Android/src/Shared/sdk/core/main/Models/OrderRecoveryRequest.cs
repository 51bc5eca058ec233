/*
 * Plain request pairing an order id with a device id, both held as public fields.
 */
namespace Shared
{
    public class OrderRecoveryRequest
    {
        public long orderId;
        public long deviceId;

        public OrderRecoveryRequest(long orderId, long deviceId)
        {
            this.deviceId = deviceId;
            this.orderId = orderId;
        }
    }
}
