using Shared;

namespace com.mivalin.payment.cashier.core
{
    public class CashierBaseSetup
    {
        public virtual void Initialize()
        {
            // Registers the cashier implementations with the resolver. The menu delegate and the
            // intervention listener are single shared instances; the post-order handler and
            // service agent are created through factories.
            SmartResolver.RegisterSingleton<IAdminOrderTabDotsMenuDelegate>(new CashierAdminOrderTabDotsMenuDelegate());
            SmartResolver.RegisterSingleton<IInterverntionApprovedListener>(new CashierInterverntionApprovedListener());
            SmartResolver.RegisterType<IPostOrderActionHandler>(() => new PostOrderActionHandler());
            SmartResolver.RegisterType<ServiceAgent.IPostOrderServiceAgent>(() => new ServiceAgent.PostOrderServiceAgent());
        }
    }
}
