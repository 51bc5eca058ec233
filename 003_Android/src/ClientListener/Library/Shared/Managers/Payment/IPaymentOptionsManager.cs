/*
 * Handles payment options and going back from the payment view. resendOrder takes its executer,
 * HUD flag, outcome callback and error callback from the caller.
 */
using System;

namespace Shared
{
    public interface IPaymentOptionsManager
    {
        void HandlePaymentOption();

        void HandlePaymentOption(PaymentOption option);

        void NavigateBackFromPaymentView();

        void resendOrder(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executer, bool showHud, Action<ActionHandlerOutcome> callback, Func<SmartException, bool> errorCallback);
    }
}
