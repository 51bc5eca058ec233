/*
 * Screen shown while an order has interventions that still need approval. It displays the order's
 * total price, and CheckIntervention reruns an order lookup. Once every intervention is cleared,
 * the screen routes on by order status and by the last validation result. The price display
 * refreshes after every lookup, whatever the outcome.
 */
namespace Shared
{
    using System.Collections.Generic;
    using System;
    using System.Linq;

    public class UnApprovedInterventionsViewModel : BaseCheckoutViewModel
    {
        double _price;
        
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();

        public override void OnViewStart()
        {
            base.OnViewStart();
            updateView();
        }

        /// <summary>
        /// Refreshes only when the base check confirms the app user is active for this screen type.
        /// The price read and the notification for every property both run on the main thread.
        /// </summary>
        void updateView()
        {
            if (CheckAppUserIsActive(GetType().Name))
                InvokeOnMainThread(() =>
                {
                    _price = GetSmartOrder().totalPrice;
                    RaiseAllPropertiesChanged();
                });
        }

        public string Price {  
            // Rounds to two decimals, so 7.126 shows as 7.13. The text is formatted with the
            // current culture.
            get { return Math.Round(_price, 2).ToString() ?? ""; } 
            set {
                // Parsed with the current culture, so non-numeric text throws a FormatException.
                // The parsed value is also written back to the order's total price.
                _price = Double.Parse(value);
                GetSmartOrder().totalPrice = _price;
                RaisePropertyChanged(() => Price);
            }
        }

        /// <summary>
        /// Passes the nullable device id as-is, with the lookup's first flag false, unlike the
        /// splash screen's lookup.
        /// </summary>
        public void CheckIntervention()
        {
            ExecuteOrderlookupActionHandler(null, DeviceUtils.getId(), false, callback, true);
        }

        private void callback(ActionHandlerOutcome outcome)
        {
            // Any outcome other than OrderLookupComplete only refreshes the view.
            if (outcome == ActionHandlerOutcome.OrderLookupComplete)
            {
                // An intervention is cleared if it is approved, untriggered, or does not require
                // approval. All() returns true for an empty list, so an order with no
                // interventions moves on.
                if (GetSmartOrder().interventionResults.All(ir => ir.approved || !ir.triggered || !ir.approvalRequired))
                    moveForeward();
            }
            updateView();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return unApprovedInterventionComponents;
        }

        /// <summary>
        /// Validated, Locked and Pending orders with a successful last validation go to the
        /// split-bill screen when SplitBill is set, otherwise to payment options. If validation
        /// failed, the screen goes to the guess screen when missing items or categories exist, else
        /// to Ewps. An Open order with items goes to checkout. Every other case ends in
        /// SignInCompleted.
        /// </summary>
        private void moveForeward()
        {
            SmartOrder order = GetSmartOrder();
            if (order.status == OrderStatus.Validated || order.status == OrderStatus.Locked || order.status == OrderStatus.Pending)
            {
                if (order.validation.lastValidation.isSuccessfull == true)
                {
                    if (transactionLifecycleManager.SplitBill)
                        SmartNavigator.Instance.Navigate<SplitBillViewModel>();
                    else
                        SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
                }
                else
                {
                    List<GuessedItem> possibleMissingItems = order.validation.lastValidation.possibleMissingItems;
                    List<GuessedCategory> possibleMissingCategories = order.validation.lastValidation.possibleMissingCategories;

                    // A null list and an empty list both count as having no guesses.
                    bool hasPossibleMissingItems = possibleMissingItems != null && possibleMissingItems.Count > 0;
                    bool hasPossibleCategories = possibleMissingCategories != null && possibleMissingCategories.Count > 0;

                    if (hasPossibleMissingItems || hasPossibleCategories)
                        SmartNavigator.Instance.Navigate<EwpsAndGuessViewModel>();
                    else
                        SmartNavigator.Instance.Navigate<EwpsViewModel>();
                }
            }
            else if (order.status == OrderStatus.Open && orderHasItems())
            {
                SmartNavigator.Instance.Navigate<GoToCheckoutViewModel>();
            }
            else
                SmartResolver.GetInstance<ILocalizationUtil>().SignInCompleted();
        }

        /// <summary>
        /// Requires at least one item entry, a positive total item count and a positive total
        /// price. The manager is resolved here again instead of using the field.
        /// </summary>
        private bool orderHasItems()
        {
            SmartOrder order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            return order.items.Count > 0 && order.totalItems > 0 && order.totalPrice > 0;
        }
    }
}
