/*
 * Exposes the transaction lifecycle manager's current order as a read/write property; the manager
 * is resolved once, when this inspector is created.
 */
namespace Shared
{
    public class OrderRecoveryModelInspector : IOrderRecoveryModelInspector
    {
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public SmartOrder Order
        {
            get => transactionLifecycleManager.GetSmartOrder();
            set => transactionLifecycleManager.SetSmartOrder(value);
        }
    }
}
