/*
 * Payment options for the cashier app. The cashier option navigates to PosPaymentViewModel. Every
 * other option, including OTH and Etisalat, only logs which option was asked for and shows a
 * general error alert. resendOrder posts the current order again through IPostOrderActionHandler.
 * It runs that handler through the given executor and translates the two post-order outcomes into
 * the generic outcomes its caller expects.
 */
using System;
using Shared;

namespace com.mivalin.payment.cashier.core
{
    // The cashier app pays at the till; it has no screen for the other payment options.
    public class CashierPaymentOptionsManager : PaymentOptionsManager
    {
        protected override void showCashierViewModel()
        {
            SmartNavigator.Instance.Navigate<PosPaymentViewModel>();
        }

        protected override void showCreditCardViewModel()
        {
            paymentOptionNotAvailable(PaymentOptionsType.CreditCard);
        }

        protected override void showDigitalWalletViewModel()
        {
            paymentOptionNotAvailable(PaymentOptionsType.DigitalWallet);
        }

        protected override void showWeChatPayViewModel()
        {
            paymentOptionNotAvailable(PaymentOptionsType.WeChat);
        }

        protected override void showAliPayViewModel()
        {
            paymentOptionNotAvailable(PaymentOptionsType.AliPay);
        }

        protected override void showPaymentTowerViewModel()
        {
            paymentOptionNotAvailable(PaymentOptionsType.PaymentTower);
        }

        protected override void navigateToOTH(int numberOfPaymentOptions)
        {
            // The option count is not used here.
            paymentOptionNotAvailable(PaymentOptionsType.OTH);
        }

        protected override void navgateToEtisalat()
        {
            paymentOptionNotAvailable(PaymentOptionsType.Etisalat);
        }

        // Re-sending an edited order goes to the till again.
        public override void resendOrder(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executer, bool showHud, Action<ActionHandlerOutcome> callback, Func<SmartException, bool> errorCallback)
        {
            // Takes the order from the transaction lifecycle manager; this needs an active order,
            // because its id and items are read next.
            var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            var postOrderActionHandler = SmartResolver.GetInstance<IPostOrderActionHandler>();
            // The error callback goes to the handler, so errors are routed by the handler, not by
            // this method.
            postOrderActionHandler.Initialize(order.id, order.items, errorCallback);
            executer(postOrderActionHandler, showHud, outcome =>
            {
                // POST_ORDER_AND_FINALIZE becomes Success and POST_ORDER_NEEDS_APPROVAL becomes
                // UnapprovedInterventions; any other outcome is passed on unchanged.
                if (outcome == ActionHandlerOutcome.POST_ORDER_AND_FINALIZE)
                {
                    callback(ActionHandlerOutcome.Success);
                }
                else if (outcome == ActionHandlerOutcome.POST_ORDER_NEEDS_APPROVAL)
                {
                    callback(ActionHandlerOutcome.UnapprovedInterventions);
                }
                else
                {
                    callback(outcome);
                }
            });
        }

        private void paymentOptionNotAvailable(PaymentOptionsType paymentOptionsType)
        {
            // The log names the runtime type and the option that was asked for.
            SmartLogger.info(GetType().Name, "Payment option not available in this app - " + paymentOptionsType);
            // The user sees only a general error, not which option was refused.
            SmartPopup.Instance.Alert(new GeneralSmartException());
        }
    }
}
