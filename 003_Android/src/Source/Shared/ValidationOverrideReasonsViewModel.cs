/*
 * Drives the screen where an operator picks a reason to override an order's validation. On
 * creation it resets the shared reasons inspector's selection flag and takes the order id from the
 * current order. Row clicks select a reason in the inspector. Moving on runs the validation
 * override handler with the order id, the operator id and the chosen reason. The handler's outcome
 * then decides whether to reload this screen, offer the intervention popup, or confirm success and
 * return to the operator screen.
 */
using System.Collections.Generic;

using com.mivalin.client.api;

namespace Shared
{
    public class ValidationOverrideReasonsViewModel : MenuViewModel
    {
        public IValidationOverrideReasonsListModelInspector reasonsModelInspector { get; private set; }

        #region Lifecycle
        public override void OnViewCreate()
        {
            base.OnViewCreate();

            reasonsModelInspector = SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>();
            reasonsModelInspector.Initialize();            
            reasonsModelInspector.UserSelectedReason = false;

            // OrderId is kept as text, and is empty when there is no current order. GoNext parses
            // it back to a number.
            OrderId = GetSmartOrder()?.id.ToString() ?? "";
        }
        #endregion

        #region Navigation
        public void OnRowClicked(int position)
        {
            reasonsModelInspector.reasonSelected(position);
        }

        public void GoBack()
        {
            // Clearing before navigating means a later visit starts with no reasons or selection
            // held over.
            reasonsModelInspector.Clear();
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
        }

        public void GoNext()
        {
            //if no selection we do nothing 
            if (!reasonsModelInspector.UserSelectedReason || reasonsModelInspector.SelectedReason == null)
            {
                return;
            }
            //if operator has nothing, do nothing;
            long orderId;
            long.TryParse(OrderId, out orderId);

            // The current order is checked again here instead of relying on OrderId, so a missing
            // order shows the alert even if an id was stored at creation.
            if (GetSmartOrder() != null)
            {
                long? operatorUserId = GetUserLifecycleManager()?.GetOpertorId();
                // Without an operator id the override is not sent and no message is shown.
                if (operatorUserId == null) return;

                ExecuteValidationOverrideActionHandler(orderId, (long)GetUserLifecycleManager().GetOpertorId(), reasonsModelInspector.SelectedReason);
            }
            //If there is no order, popup!
            else
            {
                SmartPopup.Instance.Alert(new NoItemsInOrderSmartException());
            }
        }

        #endregion

        #region ActionHandler

        protected void ExecuteValidationOverrideActionHandler(long orderId, long operatorUserId, ReasonType reason)
        {
            IValidationOverrideActionHandler actionHandler = SmartResolver.GetInstance<IValidationOverrideActionHandler>();
            actionHandler.Initialize(orderId, operatorUserId, reason);

            ExecuteActionHandlerAsync(actionHandler, true, validationOverrideCallback);
        }

        private void validationOverrideCallback(ActionHandlerOutcome outcome)
        {
            switch (outcome)
            {
                case ActionHandlerOutcome.OverrideReasonRequired: // reasons list expired, need to reload
                    // The handler has already stored the new reasons in the shared inspector
                    // before it returns this outcome.
                    SmartNavigator.Instance.Navigate<ValidationOverrideReasonsViewModel>();
                    break;
                case ActionHandlerOutcome.UnapprovedInterventions: // Prompt user to navigate to Intervention Approval screen
                    // Code 206 matches the error code the handler maps to UnapprovedInterventions.
                    // Confirming runs approveAction.
                    var exception = new SmartException(code: 206, level: ExceptionLevel.Approve, args: null);
                    exception.okText = LanguageUtils.LocalizedString("goToIntervention");
                    SmartPopup.Instance.Confirm(exception, null, approveAction);
                    break;
                case ActionHandlerOutcome.Success: // successful override
                    var warning = new OrderValidatedSuccessSmartException();
                    // The inspector is cleared and navigation happens only after the user
                    // dismisses the success alert.
                    SmartPopup.Instance.Alert(warning, null, () => {
                        reasonsModelInspector.Clear();
                        SmartResolver.GetInstance<IAdminNavigatior>().NavigateAsOperator();
                    });
                    break;
                default:
                    break;
            }
        }

        public override List<MenuComponent> getMenuComponents()
        {
            // Returns null, so this screen supplies no menu components.
            return null;
        }
        #endregion
    }
}
