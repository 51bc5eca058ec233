/*
 * Copies status and total price from a pushed order message onto the current in-memory order, but
 * only when the message targets that order and this device.
 */
namespace Shared
{
    public abstract class OrderPubSubBaseHandler : PubSubHandlerBase<PushOrderPubSubClientRequest>
    {
        protected override bool handleRequest(PushOrderPubSubClientRequest request)
        {
            var deviceId = request.deviceId;
            var orderId = request.orderId;
            var status = request.status;
            var totalPrice = request.totalPrice;
            var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // All four checks must hold: no current order, a different order id, hasDevice
            // returning false or a different device id each leave the order untouched and return
            // false.
            if (order != null && order.id == orderId && DeviceUtils.hasDevice() && DeviceUtils.getId() == deviceId)
            {
                order.totalPrice = totalPrice;
                order.status = status;
                return true;
            }
            return false;
        }
    }
}
