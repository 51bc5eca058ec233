/*
 * Starts validation of the current order's cart and routes the outcome to a popup, an error alert,
 * another screen or payment. GoVerifyCart stores the cart number and the silent flag and rejects
 * an empty order. Otherwise it hands off to an order-validate action handler, whose callback
 * branches on the outcome and, on a clean result, moves forward. The validated-cart count is saved
 * and restored through the view-model attribute mediator. Those two methods use the inspector that
 * OnViewCreate resolves, so OnViewCreate has to run first.
 */
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared
{
    public class BaseVerifyCartViewModel : MenuViewModel
    {
        /// <summary>
        /// Set to true on every outcome that reaches the validation callback, including outcomes
        /// the switch does not handle.
        /// </summary>
        public bool Finished = false;

        public IOrderValidateModelInspector orderValidateModelInspector { get; private set; }

        private bool _showBasketCalculationErrorPopup;
        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool ShowBasketCalculationErrorPopup
        {
            get
            {
                return _showBasketCalculationErrorPopup;
            }
            set
            {
                _showBasketCalculationErrorPopup = value;
                RaisePropertyChanged(() => ShowBasketCalculationErrorPopup);
            }
        }

        /// <summary>
        /// Key under which the inspector's CartsValidated count is saved and restored.
        /// </summary>
        private static readonly string VALIDATED_CARTS_COUNT = "validatedCartCount";

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            // Write/ReadViewModelAttributes dereference this, so it must be resolved before they
            // are called.
            orderValidateModelInspector = SmartResolver.GetInstance<IOrderValidateModelInspector>();
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);
            viewModelAttributesMediator.PutInt(VALIDATED_CARTS_COUNT, orderValidateModelInspector.CartsValidated);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);
            orderValidateModelInspector.CartsValidated = viewModelAttributesMediator.GetInt(VALIDATED_CARTS_COUNT, null);
        }

        /// <summary>
        /// A silent call passes false as the second argument to ExecuteActionHandlerAsync. An order
        /// with no items raises exception 217 and skips validation. cartNumber defaults to 1.
        /// </summary>
        public void GoVerifyCart(bool silent, int cartNumber = 1)
        {
            this.cartNumber = cartNumber;
            silentActionHandlers = silent;
            if (GetSmartOrder().items.Count == 0)
            {
                SmartException smartException = new SmartException(217, ExceptionLevel.Error, null, null);
                ShowErrorWithMessage(smartException);
                return;
            }

            ExcecuteOrderValidateActionHandler();

        }

        private void ExcecuteOrderValidateActionHandler()
        {


            IOrderValidateActionHandler orderValidateActionHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();
            string scannedWaveBarcode = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetScannedWaveBarcode();
            // The same callback is given both to Initialize and to ExecuteActionHandlerAsync;
            // errors reported to Initialize go to ShowErrorWithMessage.
            orderValidateActionHandler.Initialize(GetSmartOrder().id, scannedWaveBarcode, cartNumber, validateOrderCallback,
                smartException =>
                {
                    //onError
                    ShowErrorWithMessage(smartException);
                });

            ExecuteActionHandlerAsync(orderValidateActionHandler, !silentActionHandlers, validateOrderCallback);
        }

        /// <summary>
        /// Operator users stay on the current screen for unapproved interventions. Success,
        /// warnings, already-pushed and too-many-validations all go through checkErrors. Outcomes
        /// without a case, such as None, only set Finished.
        /// </summary>
        private void validateOrderCallback(ActionHandlerOutcome outcome)
        {
            Finished = true;
            switch (outcome)
            {
                case ActionHandlerOutcome.ItemsErrors:
                    ShowBasketCalculationErrorPopup = true;
                    break;
                case ActionHandlerOutcome.UnapprovedInterventions:
                    if (GetUserLifecycleManager().GetUserType() == LifecycleUserType.Operator)
                        break;
                    // Only non-operator users are sent to the unapproved-interventions screen.
                    SmartNavigator.Instance.Navigate<UnApprovedInterventionsViewModel>(null);
                    break;
                case ActionHandlerOutcome.OrderNotYetValidated:
                    orderNotYetValidated(cartNumber);
                    break;
                case ActionHandlerOutcome.OrderAlreadyPushed:
                    checkErrors(outcome);
                    break;
                case ActionHandlerOutcome.OrderValidateSuccess:
                case ActionHandlerOutcome.OrderValidateCompletedWithWarnings:
                case ActionHandlerOutcome.NumberOfValidationsExceeds:
                    checkErrors(outcome);
                    break;
            }

        }

        /// <summary>
        /// None does nothing. Any outcome outside the four accepted ones shows a timeout error. For
        /// an accepted outcome, the order's item errors decide the next step: if there are none, it
        /// moves forward; otherwise the basket error popup is shown.
        /// </summary>
        private void checkErrors(ActionHandlerOutcome outcome)
        {

            if (outcome == ActionHandlerOutcome.None)
            {
                return;
            }
            else if ((outcome != ActionHandlerOutcome.OrderValidateSuccess &&
                        outcome != ActionHandlerOutcome.OrderValidateCompletedWithWarnings &&
                        outcome != ActionHandlerOutcome.OrderAlreadyPushed &&
                        outcome != ActionHandlerOutcome.NumberOfValidationsExceeds))
            {
                ShowErrorWithMessage(new TimeOutSmartException());
                return;
            }

            SmartOrder activeOrder = GetSmartOrder();
            // A null itemErrors list counts the same as an empty one.
            if (activeOrder.itemErrors == null || activeOrder.itemErrors.Count == 0)
            {
                moveForeward();
            }
            else
            {
                ShowBasketCalculationErrorPopup = true;
            }
        }

        /// <summary>
        /// A successful last validation leads to split-bill or payment handling. Otherwise the
        /// guess screen opens when any possible missing items or categories exist, and the plain
        /// Ewps screen opens when none do.
        /// </summary>
        private void moveForeward()
        {
            SmartOrder activeOrder = GetSmartOrder();
            SmartResolver.GetInstance<IOrderValidationModelInspector>();
            if (activeOrder.validation.lastValidation.isSuccessfull)
            {
                if (transactionLifecycleManager.SplitBill)
                {
                    SmartNavigator.Instance.Navigate<SplitBillViewModel>(null);
                }
                else
                {
                    SmartResolver.GetInstance<IPaymentOptionsManager>().HandlePaymentOption();
                }
                return;
            }

            List<GuessedItem> missingItems = activeOrder.validation.lastValidation.possibleMissingItems;
            List<GuessedCategory> missingCategories = activeOrder.validation.lastValidation.possibleMissingCategories;

            // A null list is treated as empty, so it does not trigger the guess screen.
            bool hasMissingItems = missingItems != null && missingItems.Count > 0;
            bool hasMissingCategories = missingCategories != null && missingCategories.Count > 0;

            if (hasMissingItems || hasMissingCategories)
            {
                SmartNavigator.Instance.Navigate<EwpsAndGuessViewModel>(null);
            }
            else
            {
                SmartNavigator.Instance.Navigate<EwpsViewModel>(null);
            }
        }

        /// <summary>
        /// Empty hook that subclasses can override; it receives the cart number from the last
        /// GoVerifyCart call.
        /// </summary>
        public virtual void orderNotYetValidated(int cartNumber)
        {

        }

        /// <summary>
        /// Virtual so subclasses can change how errors are shown; by default it shows an alert
        /// popup.
        /// </summary>
        protected virtual void ShowErrorWithMessage(SmartException exception)
        {
            SmartPopup.Instance.Alert(exception);
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return orderExistsComponents;
        }

        /// <summary>
        /// Resolved in a field initializer, so it is looked up once when the view model is
        /// constructed.
        /// </summary>
        private ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        private bool silentActionHandlers;
        /// <summary>
        /// Set by GoVerifyCart and read again later, when the callback handles a not-yet-validated
        /// order.
        /// </summary>
        private int cartNumber;
    }
}
