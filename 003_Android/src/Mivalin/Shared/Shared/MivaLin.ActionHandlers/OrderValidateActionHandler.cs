/*
 * Validates an order through a resolved service agent and maps the result, warnings and errors
 * onto an ActionHandlerOutcome. One of the two public Initialize overloads must precede
 * ExecuteAsync. Both go through the private overload, which stores the id and callbacks and
 * resolves the model inspector. On success the order goes to the inspector, the shopper goes to
 * the transaction lifecycle manager, and GenerateOutCome picks the outcome from the order status.
 * Order warnings with certain codes also run the success path and then override the outcome, and
 * code 310 from either path marks validation attempts as exceeded.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
    public class OrderValidateActionHandler : ChangeOrderActionHandler, IOrderValidateActionHandler
    {
        private long orderId;
        private string waveBarcode;
        private int cartNumber;
        private bool reValidate = false;
        private Action<SmartException> errorCallback;

        private IOrderValidateModelInspector orderValidateModelInspector;

        public void Initialize(long orderId, string waveBarcode, int cartNumber, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null)
        {
            Initialize(orderId, warningCallback, errorCallback);

            this.waveBarcode = waveBarcode;
            this.cartNumber = cartNumber;
        }

        /// <summary>
        /// Leaves waveBarcode null and cartNumber 0, and both are still passed to the agent.
        /// </summary>
        public void Initialize(long orderId, bool reValidate, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null)
        {
            Initialize(orderId, warningCallback, errorCallback);

            this.reValidate = reValidate;
        }

        /// <summary>
        /// Resolving the inspector here means it exists before any success or warning path writes
        /// to it.
        /// </summary>
        private void Initialize(long orderId, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null)
        {
            this.orderId = orderId;
            this.warningCallback = warningCallback;
            this.errorCallback = errorCallback;

            orderValidateModelInspector = SmartResolver.GetInstance<IOrderValidateModelInspector>();
        }

        public virtual async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IOrderValidateServiceAgent serviceAgent = SmartResolver.GetInstance<IOrderValidateServiceAgent>();
            serviceAgent.Initialize(orderId, waveBarcode, cartNumber, reValidate, successCallback);

            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);

            orderValidateModelInspector.Order = order;
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetShopper(shopper);

            GenerateOutCome(order);
        }

        /// <summary>
        /// Unlike the sync handler's Offline outcome, this path sets Failed and fires
        /// errorCallback.
        /// </summary>
        protected override void handleNetworkException(SmartException smartException)
        {
            // Order validation should not be done in offline mode
            ReportError(smartException);
        }

        private void GenerateOutCome(SmartOrder order)
        {
            // The 310 paths set this outcome before calling successCallback, so this guard keeps
            // it from being replaced.
            if (outcome == ActionHandlerOutcome.NumberOfValidationsExceeds)
                return;

            switch (order.status)
            {
                case Shared.OrderStatus.Locked:
                case Shared.OrderStatus.Pending:
                case Shared.OrderStatus.Validated:
                    outcome = ActionHandlerOutcome.OrderValidateSuccess;
                    break;

                // Any status other than the three above counts as a success unless itemErrors has
                // entries; a null or empty list also gives OrderValidateSuccess.
                default:
                    if (order.itemErrors != null && order.itemErrors.Count>0)
                        outcome = ActionHandlerOutcome.ItemsErrors;
                    else
                        outcome = ActionHandlerOutcome.OrderValidateSuccess;
                    break;
            }
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (smartWarning is OrderSmartWarning)
            {
                OrderSmartWarning orderSmartWarning = smartWarning as OrderSmartWarning;
                SmartOrder order = orderSmartWarning.smartOrder;

                switch (smartWarning.code)
                {
                    // For 206, already-pushed and 212, successCallback runs first, so the outcome
                    // chosen by GenerateOutCome is then overwritten by the code-specific one.
                    case 206:
                        successCallback(order, orderSmartWarning.shopper);
                        outcome = ActionHandlerOutcome.UnapprovedInterventions;
                        break;
                    case (int)Codes.ERROR_CODE_ORDER_ALREADY_PUSHED:
                        successCallback(order, orderSmartWarning.shopper);
                        outcome = ActionHandlerOutcome.OrderAlreadyPushed;
                        break;
                    case 212: 
                        successCallback(order, orderSmartWarning.shopper);
                        outcome = ActionHandlerOutcome.OrderNotYetValidated;
						// Post-increment stores the current value and then advances the field, so
						// cartNumber 2 gives CartsValidated 2 and leaves cartNumber at 3.
						orderValidateModelInspector.CartsValidated = this.cartNumber++;
                        break;
                    case 310:
                        SmartResolver.GetInstance<IOrderValidationModelInspector>().validationAttemptsExceeds = true;
                        outcome = ActionHandlerOutcome.NumberOfValidationsExceeds;
                        successCallback(order, orderSmartWarning.shopper);
                        break;
                    default:
                        base.ReportWarning(smartWarning);
                        break;
                }
            }
            else
                base.ReportWarning(smartWarning);
        }

        protected override void ReportError(SmartException smartException)
        {
            // Failed is the default, and only code 310 replaces it.
            outcome = ActionHandlerOutcome.Failed;

            if (smartException.code == 310)
            {
                SmartResolver.GetInstance<IOrderValidationModelInspector>().validationAttemptsExceeds = true;
                outcome = ActionHandlerOutcome.NumberOfValidationsExceeds;

                var manager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
                // Replays the success path with the order and shopper already held by the
                // lifecycle manager, so the inspector and shopper stay populated even though the
                // call failed.
                successCallback(manager.GetSmartOrder(), manager.GetShopper());
            }
            else
            {
                // errorCallback is optional, and the null-conditional call skips it when none was
                // given.
                errorCallback?.Invoke(smartException);
            }
        }
    }
}
