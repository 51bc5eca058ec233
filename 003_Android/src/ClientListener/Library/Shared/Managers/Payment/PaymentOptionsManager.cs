/*
 * Routes checkout to a payment screen using the store's payment options on the current smart
 * order. With exactly one option it opens that option's screen directly; otherwise it opens the
 * option picker. Concrete subclasses supply the actual navigation through the abstract hooks. The
 * order is fetched again from the transaction lifecycle manager on each call.
 */
using System;

namespace Shared
{
	public abstract class PaymentOptionsManager : IPaymentOptionsManager
	{
		protected abstract void showCreditCardViewModel();
		protected abstract void showCashierViewModel();
		protected abstract void showDigitalWalletViewModel();
		protected abstract void showWeChatPayViewModel();
		protected abstract void showAliPayViewModel();
		protected abstract void showPaymentTowerViewModel();
		protected abstract void navigateToOTH (int numberOfPaymentOptions);
        protected abstract void navgateToEtisalat();

        public virtual void HandlePaymentOption()
        {
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();

			// Exactly one option skips the picker. Zero or several options both go to
			// PaymentOptionsViewModel.
			if (smartOrder.store.paymentOptions.Count == 1) {
				HandlePaymentOption (smartOrder.store.paymentOptions[0]);
				return;
			}
            SmartNavigator.Instance.Navigate<PaymentOptionsViewModel>();
        }

        public void HandlePaymentOption(PaymentOption option)
        {
            // A type with no case here, such as ICBC, returns without navigating anywhere.
            switch (option.paymentOptionsType)
            {
                case PaymentOptionsType.CreditCard:
                    showCreditCardViewModel();
                    break;

                case PaymentOptionsType.Cashier:
                    showCashierViewModel();
                    break;
                case PaymentOptionsType.AliPay:
                    showAliPayViewModel();
                    break;
                case PaymentOptionsType.WeChat:
                    showWeChatPayViewModel();
                    break;
                case PaymentOptionsType.DigitalWallet:
                    showDigitalWalletViewModel();
                    break;
                case PaymentOptionsType.OTH:
                    // The OTH hook receives the store's total option count rather than the option
                    // itself.
                    var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                    navigateToOTH(smartOrder.store.paymentOptions.Count);
                    break;
                case PaymentOptionsType.PaymentTower:
                    showPaymentTowerViewModel();
                    break;
                case PaymentOptionsType.Etisalat:
                    navgateToEtisalat();
                    break;
            }
        }

        public virtual void NavigateBackFromPaymentView(){
			var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager> ().GetSmartOrder ();
			// Going back returns to the picker only when it could have been shown, which means
			// more than one option. A null order, store or list falls through to the checkout
			// navigator.
			if (smartOrder?.store?.paymentOptions != null && smartOrder.store.paymentOptions.Count > 1) {
				SmartNavigator.Instance.Navigate<PaymentOptionsViewModel> ();
				return;
			}
			SmartResolver.GetInstance<IBaseCheckoutNavigator> ().NavigateBack ();
		}

		/// <summary>
		/// Does nothing by default; subclasses that support resending override it.
		/// </summary>
		public virtual void resendOrder(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executer, bool showHud, Action<ActionHandlerOutcome> callback, Func<SmartException, bool> errorCallback)
		{
		}
	}
}
