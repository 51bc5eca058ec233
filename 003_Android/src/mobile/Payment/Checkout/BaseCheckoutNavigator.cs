/*
 * Moves back from checkout to the main view when the order is empty, or else to the go-to-checkout
 * screen.
 */
namespace Shared
{
    public class BaseCheckoutNavigator : IBaseCheckoutNavigator
    {
        #region Protected Fields
        protected ITransactionLifecycleManager transactionLifecycleManager;
        #endregion

        #region Constructor
        public BaseCheckoutNavigator()
        {
            // The manager is resolved once here and reused for every later check.
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        }
        #endregion

        #region Public Methods

        public void NavigateBack()
        {
            if (!orderHasItems())
            {
                SmartNavigator.Instance.Navigate<MainViewModel>();
            }
            else
            {
                SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
            }

        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Uses the same three-way test as the main navigator: items, total items and total price
        /// must all be positive.
        /// </summary>
        private bool orderHasItems()
        {
            SmartOrder smartOrder = transactionLifecycleManager.GetSmartOrder();
            return smartOrder.items.Count > 0 && smartOrder.totalItems > 0 && smartOrder.totalPrice > 0;
        }
        #endregion

    }
}
