/*
 * Base view model for payment screens that posts the current order to the cashier and checks
 * whether it has been paid. On view start, the load hook runs and then the order, price and id are
 * refreshed on the main thread. postOrder either finishes directly for orders already past posting
 * or runs the post-order action handler, whose callbacks branch on outcome and error code.
 * CheckActiveOrderPaid fetches the order header, copies its totals into the current order and
 * navigates on when the order is paid. Subclasses adjust behavior through showHud, canGoBack,
 * setFinishedWithBags and OnNavigation.
 */
using System;
using MvvmCross.Core;
using MvvmCross.ViewModels;
using Shared;
using System.Collections.Generic;

namespace com.mivalin.payment.cashier.core
{
    public abstract class PosPaymentViewModelBase : BaseCheckoutViewModel
    {
        protected static readonly string POST_ORDER_FINISHED_ATTR = "post_finished";
        protected ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        protected SmartOrder order;
        private double _price;
        public string Price
        {
            get
            {
                // Rounds to two decimals before formatting, so 9.999 becomes 10 and is shown as
                // "10", not "10.00".
                return Math.Round(_price, 2).ToString();
            }
            set
            {
                // double.Parse uses the current culture and throws on null or non-numeric text.
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
            // load runs first so subclass setup is done before the order is read.
            load();
            updateView();
        }

        public override List<MenuComponent> getMenuComponents()
        {
            return checkoutComponets;
        }

        protected virtual void load() { }

        private void updateView()
        {

            // If the active-user check fails, the fields keep their previous values.
            if (CheckAppUserIsActive("PosPaymentViewModel"))
            {
                InvokeOnMainThread(() =>
                    {
                        order = GetSmartOrder();
                        // Backing fields are written directly and a single notification covers all
                        // properties.
                        _price = order.totalPrice;
                        _orderId = order.id.ToString();
                        RaiseAllPropertiesChanged();
                    });
            }
        }

        protected void postOrder()
        {
            var smartOrder = GetSmartOrder();
            var orderStatus = smartOrder.status;

            // Orders in these statuses skip the network post and go straight to
            // setFinishedWithBags.
            if (orderStatus == OrderStatus.READY_FOR_PAYMENT || orderStatus == OrderStatus.IN_PROCESS || orderStatus == OrderStatus.PENDING_AUTHORIZATION)
            {
                setFinishedWithBags();
            }
            else
            {
                executePostOrderActionHandler();
            }
        }

        private void executePostOrderActionHandler()
        {
            var postOrderActionHandler = SmartResolver.GetInstance<IPostOrderActionHandler>();
            var smartOrder = GetSmartOrder();
            // The error callback lets this class handle failures before the handler's base error
            // path.
            postOrderActionHandler.Initialize(smartOrder.id, smartOrder.items, postOrderErrorCallback);
            ExecuteActionHandlerAsync(postOrderActionHandler, showHud(), postOrderSuccessCallback);
        }

        public void CheckActiveOrderPaid(Action finishedRefreshingCallback = null, bool silent = true)
        {
            var checker = new OrderStatusChecker();
            checker.getUpdatedOrder(ExecuteActionHandlerAsync, GetSmartOrder().id, !silent, (orderHeader) =>
            {
                // This runs even when no header comes back. Totals are copied before updateView so
                // the shown price matches the fetched header.
                finishedRefreshingCallback?.Invoke();
                if (orderHeader is not null)
                {
                    var smartOrder = GetSmartOrder();
                    smartOrder.totalItems = orderHeader.totalItems;
                    smartOrder.totalPrice = orderHeader.totalPrice;
                    updateView();
                    CheckActiveOrderPaidCallback(!silent, checker.checkOrderPaid(orderHeader));
                }
            });
        }

        private void CheckActiveOrderPaidCallback(bool shouldAlert, bool isPaid)
        {
            if (isPaid)
            {
                // An unpaid order raises an alert only when the check is not silent.
                SmartResolver.GetInstance<IPaidOrderNavigator>().navigate();
            }
            else
            {
                if (shouldAlert)
                {
                    SmartPopup.Instance.Alert(new OrderNotYetPaidSmartException());
                }
            }
        }

        protected virtual bool showHud()
        {
            return false;
        }

        protected virtual bool canGoBack()
        {
            return true;
        }

        protected virtual void setFinishedWithBags()
        {

        }

        private void postOrderSuccessCallback(ActionHandlerOutcome outcome)
        {
            // POST_ORDER_AND_FINALIZE finishes the screen. For POST_ORDER_NEEDS_APPROVAL,
            // non-shopper users go to the unapproved interventions screen after the wave barcode
            // is cleared. Other outcomes do nothing.
            if (outcome == ActionHandlerOutcome.POST_ORDER_AND_FINALIZE)
            {
                this.setFinishedWithBags();
            }
            else if (outcome == ActionHandlerOutcome.POST_ORDER_NEEDS_APPROVAL)
            {
                var userLifecycleManager = GetUserLifecycleManager();
                if (userLifecycleManager.GetUserType() == LifecycleUserType.Shopper)
                {
                    return;
                }
                OnNavigation();
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                SmartNavigator.Instance.Navigate<UnApprovedInterventionsViewModel>(null);
            }
        }

        private bool postOrderErrorCallback(SmartException smartException)
        {
            // Every branch returns true, so the handler's base error reporting is never reached.
            // Code 902 alerts and then finishes on dismissal. Code 218 is ignored silently.
            // Anything else gets the error popup.
            if (smartException.code == 902)
            {
                SmartPopup.Instance.Alert(smartException, null, () => this.setFinishedWithBags());
                return true;
            }
            else if (smartException.code == 218) 
            {
                return true;
            }
            else
            {
                this.showErrorPopup(smartException);
                return true;
            }
        }

        protected void showErrorPopup(SmartException smartException)
        {
            Action callbackAction = null;
            // When canGoBack is false, the popup has no dismissal action.
            if (canGoBack())
            {
                callbackAction = () => navigateBack(smartException);
            }
            SmartPopup.Instance.Alert(smartException, null, callbackAction);
        }

        public bool shoudShowRatePopup()
        {
            var userFlowConfiguration = GetAppConfiguration().userFlowConfiguration;
            return userFlowConfiguration.shouldPresentRatePopup;
        }

        protected virtual void OnNavigation()
        {

        }

        public void navigateBack(SmartException smartException = null)
        {
            OnNavigation();
            // A network error during split bill returns to the split-bill screen. Every other case
            // clears the wave barcode and goes back from the payment view.
            if (smartException is NetworkSmartException && transactionLifecycleManager.SplitBill)
            {
                SmartNavigator.Instance.Navigate<SplitBillViewModel>(null);
            }
            else
            {
                SmartResolver.GetInstance<ITransactionLifecycleManager>().SetScannedWaveBarcode(null);
                SmartResolver.GetInstance<IPaymentOptionsManager>().NavigateBackFromPaymentView();
            }
        }
    }
}
