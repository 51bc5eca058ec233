/*
 * Applies the shared order update from a pushed message and, only when that update matched the
 * current order and device, resolves the paid-order navigator and navigates.
 */
namespace Shared
{
    public class OrderPaidPubSubHandler : OrderPubSubBaseHandler, IOrderPaidPubSubHandler
    {
        protected override bool handleRequest(PushOrderPubSubClientRequest request)
        {
            var result = base.handleRequest(request);
            if (result)
            {
                navigate();
            }
            return result;
        }

        private void navigate()
        {
            var navigator = SmartResolver.GetInstance<IPaidOrderNavigator>();
            navigator.navigate();
        }
    }
}
