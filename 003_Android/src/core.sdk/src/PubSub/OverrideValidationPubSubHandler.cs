/*
 * Applies a pushed order update to the current order. It returns false and changes nothing unless
 * the current order and this device match the request. On a match it copies the total and status,
 * and for non-admin users it moves on to payment option handling.
 */
namespace Shared {
    public class OverrideValidationPubSubHandler : PubSubHandlerBase<PushOrderPubSubClientRequest>, IOverrideValidationPubSubHandler {
        protected override bool handleRequest(PushOrderPubSubClientRequest request) {
            long deviceId = request.deviceId;
            long orderId = request.orderId;
            OrderStatus status = request.status;
            double totalPrice = request.totalPrice;
            ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            SmartOrder smartOrder = transactionLifecycleManager.GetSmartOrder();
            // Every check must pass: an order must exist with the same id, and a device must exist
            // with the requested id; for example, a request for order 7 while order 8 is current
            // is ignored.
            if (smartOrder == null ||
                smartOrder.id != orderId ||
                !DeviceUtils.hasDevice() ||
                DeviceUtils.getId() != deviceId)
                return false;

            smartOrder.totalPrice = totalPrice;
            smartOrder.status = status;

            // Admins stay where they are; only non-admin users are sent to payment handling.
            if (!SmartResolver.GetInstance<IUserLifecycleManager>().IsAdmin())
                navigate();
            return true;
        }

        private void navigate() {
            SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
        }
    }
}
