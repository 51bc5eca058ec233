/*
 * Forward navigation from known items continues only when a shopping-bags banner is configured and
 * shouldMoveForward is set; otherwise it goes to the main view.
 */
using Shared.MivaLin.Model;

namespace Shared
{
    public class KnownItemsNavigator : MainViewNavigator, IKnownItemsNavigator
    {
        public bool shouldMoveForward { get; set; }
        
        public override void NavigateForward()
        {
            if (SmartResolver.GetInstance<ITransactionLifecycleManager>().GetBUConfiguration().shoppingBagsConfiguration.shoppingBagsBanner == ShoppingBagsBanner.NONE
                || !shouldMoveForward)
            {
                SmartNavigator.Instance.Navigate<MainViewModel>();
                return;
            }
            // Reset first, so the next call falls back to the main view unless the flag is set
            // again.
            shouldMoveForward = false;
            base.NavigateForward();
        }
    }
}
