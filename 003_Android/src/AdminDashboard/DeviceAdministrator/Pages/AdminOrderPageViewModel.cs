/*
 * View model for the admin order details page. OnViewCreate chooses an order-details handler from
 * the business-unit configuration, resolves the shared model inspectors, and builds the dots menu
 * with this page as its action delegate. OnViewStart cancels any basket calculation and clears
 * inspector state. Lookups (lookupOrderIfNeeded, refresh) report outcomes to getOrderCallback,
 * which sets the offline flag and notifies the order model inspector. OrderUpdated rebuilds tab
 * data and may start a recalculation. Menu actions come back through PushOrderToPos,
 * ShowOrderRecovery and EditOrder.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Shared.MivaLin.Model.Store;
using Shared.MivaLin.Tools.Barcoder;

namespace Shared
{
    public class AdminOrderPageViewModel : AdminMenuViewModel, IAdminOrderTabDotsMenuActionDelegate, IExecuteActionHandlerDelegate, IOrderPageDelegate
    {
        /// <summary>
        /// Set in OnViewCreate according to the configured admin action; lookupOrderIfNeeded and
        /// EditOrder depend on it.
        /// </summary>
        private IAdminOrderDetailsHandler orderDetailsHandler;

        #region Inspectors
        public IAdminOrderModelInspector adminOrderModelInspector { get; private set; }
        public IInterventionModelInspector interventionModelInspector { get; private set; }
        public ISelectedOrderHeaderModelInspector selectedOrderHeaderModelInspector { get; private set; }
        public IAdminOrderDetailsTabsModelInspector adminOrderDetailsTabsModelInspector { get; private set; }
        #endregion

        #region Dots Menu
        public List<DotsMenuComponent> menuComponnents;
        public IAdminOrderTabDotsMenuDelegate dotsMenuDelegate;
        #endregion

        #region Menu
        /// <summary>
        /// Holds no state of its own. It reads and writes the selected-order-header inspector, so
        /// it only works after OnViewCreate has resolved that inspector.
        /// </summary>
        public AdminOrderDetailsIndex currentTab { get { return selectedOrderHeaderModelInspector.selectedTab; } set { selectedOrderHeaderModelInspector.selectedTab = value; } }

        private bool _updateMenuList { get; set; }

        /// <summary>
        /// Only the change matters: updateView flips this value, and each flip raises
        /// PropertyChanged so bound views rebuild the menu.
        /// </summary>
        public bool UpdateMenuList
        {
            get
            {
                return _updateMenuList;
            }
            set
            {
                _updateMenuList = value;
                RaisePropertyChanged(() => UpdateMenuList);
            }
        }
        #endregion

        #region Offline
        private bool _isOffline;

        /// <summary>
        /// Private setter; it is only changed in getOrderCallback and raises PropertyChanged for
        /// the offline UI.
        /// </summary>
        public bool isOffline
        {
            get
            {
                return _isOffline;
            }
            private set
            {
                _isOffline = value;
                RaisePropertyChanged(() => isOffline);
            }
        }

        /// <summary>
        /// Refreshes tab data first, then recalculates when the cache holds a non-zero value under
        /// the order id and the last validation has at least one data entry.
        /// </summary>
        public void OrderUpdated()
        {
            updateView();
            var smartOrder = GetSmartOrder();
            if (smartOrder == null)
                return;

            // With no last validation, the null-conditional Count comparison is false, so no
            // recalculation runs.
            if (didOrderPerformRecalculation() == false && smartOrder.validation.lastValidation?.validationData.Count > 0)
                performRecalculation();
        }

        public override void OnViewCreate()
        {
            base.OnViewCreate();

            // With no validation configuration, the default is EditOrder. EnterOrder selects the
            // hijack handler and EditOrder selects the lookup handler.
            var action = GetUserLifecycleManager().GetBUConfiguration().validationConfiguration?.adminAction ?? AdminAction.EditOrder;
            switch (action)
            {
                case AdminAction.EnterOrder:
                    orderDetailsHandler = new AdminHijackOrderDetailsHandler();
                    break;
                case AdminAction.EditOrder:
                    orderDetailsHandler = new AdminLookupOrderDetailsHandler();
                    break;
            }

            // The handler receives this page's action runner, so its lookups and edits run through
            // ExecuteActionHandlerAsync.
            orderDetailsHandler.Initialize(ExecuteActionHandlerAsync);

            adminOrderModelInspector = SmartResolver.GetInstance<IAdminOrderModelInspector>();
            interventionModelInspector = SmartResolver.GetInstance<IInterventionModelInspector>();
            selectedOrderHeaderModelInspector = SmartResolver.GetInstance<ISelectedOrderHeaderModelInspector>();
            adminOrderDetailsTabsModelInspector = SmartResolver.GetInstance<IAdminOrderDetailsTabsModelInspector>();
            dotsMenuDelegate = SmartResolver.GetInstance<IAdminOrderTabDotsMenuDelegate>();
            // Registers this page as the menu's action delegate, so menu clicks end in
            // PushOrderToPos, ShowOrderRecovery or EditOrder here.
            dotsMenuDelegate.Initialize(this);
            menuComponnents = dotsMenuDelegate.GetMenuComponents();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();

            // Stops any running basket calculation before override reasons, interventions and tab
            // data are cleared and the order model is notified.
            SmartResolver.GetInstance<IBasketCalculation>()?.Cancel();

            SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Clear();
            interventionModelInspector.Clear();
            adminOrderDetailsTabsModelInspector.Clear();
            adminOrderModelInspector.NotifyOrderUpdated();
        }

        /// <summary>
        /// With no current order this falls back to lookupOrderIfNeeded, which always looks up in
        /// that case. Otherwise it reloads the same order id without a HUD, and completion runs
        /// after the outcome is handled.
        /// </summary>
        public void refresh(Action completion)
        {
            var smartOrder = GetSmartOrder();
            if (smartOrder == null)
            {
                lookupOrderIfNeeded(completion);
            }
            else
            {
                ExecuteAdminOrderlookupActionHandler(smartOrder.id, showHud: false, (outcome) =>
                {
                    getOrderCallback(outcome);
                    completion?.Invoke();
                });
            }
        }

        void ExecuteAdminOrderlookupActionHandler(long orderId, bool showHud, Action<ActionHandlerOutcome> callback)
        {
            var actionHandler = SmartResolver.GetInstance<IAdminOrderLookupActionHandler>();
            actionHandler.initialize(orderId);
            ExecuteActionHandlerAsync(actionHandler, showHud: showHud, (outcome) =>
            {
                callback(outcome);
            });
        }

        /// <summary>
        /// Looks up only when there is no order or the inspector asks for a lookup, and completion
        /// is invoked only when a lookup starts. The flag is cleared right after the request
        /// starts, so the lookup is not repeated on the next call.
        /// </summary>
        public void lookupOrderIfNeeded(Action completion = null)
        {
            if (GetSmartOrder() == null || selectedOrderHeaderModelInspector.shouldDoOrderLookup)
            {
                orderDetailsHandler.GetOrderDetails(selectedOrderHeaderModelInspector.OrderId, (outcome) =>
                {
                    getOrderCallback(outcome);
                    completion?.Invoke();
                });
            }

            selectedOrderHeaderModelInspector.shouldDoOrderLookup = false;
        }

        public void EditOrder()
        {
            orderDetailsHandler.EnterEditMode();
        }

        /// <summary>
        /// Encodes the current order id through the order-recovery barcoder and shows the result as
        /// a barcode popup, so the order can be picked up on another device.
        /// </summary>
        public void showOrderRecovery()
        {
            var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();

            var newException = new OrderRecoverySmartException();
            var orderCode = generateOrderRecoveryPattern(order.id);

            SmartPopup.Instance.ShowBarcodeForOrderRecovery(orderCode, newException);
        }

        private string generateOrderRecoveryPattern(long orderId)
        {
            var orderRecoveryBarcoder = SmartResolver.GetInstance<IOrderRecoveryBarcoder>();
            return orderRecoveryBarcoder.generate(orderId);
        }

        /// <summary>
        /// This page exposes no base admin menu entries; its menu comes from dotsMenuDelegate
        /// instead.
        /// </summary>
        public override List<MenuComponent> getMenuComponents()
        {
            return null;
        }

        /// <summary>
        /// Syncs the order headers before clearing tab and intervention state, then resets the
        /// operator and returns to the order list.
        /// </summary>
        public void GoBack()
        {
            SyncOrderHeadersWithOrder();
            interventionModelInspector.Clear();
            adminOrderDetailsTabsModelInspector.Clear();

            SmartResolver.GetInstance<ITransactionLifecycleManager>().ResetOperator();
            SmartNavigator.Instance.Navigate<AdminOrderListViewModel>();
        }

        /// <summary>
        /// The offline flag is recomputed only when there is no order or the page is already
        /// offline. Example: no order and an Offline outcome sets it to true; a later lookup that
        /// yields an order sets it back to false.
        /// </summary>
        private void getOrderCallback(ActionHandlerOutcome outcome)
        {
            if (GetSmartOrder() == null || isOffline)
                isOffline = GetSmartOrder() == null && (outcome == ActionHandlerOutcome.Offline || outcome == ActionHandlerOutcome.Failed);

            // OrderLookupComplete, Success and OrderAlreadyPushed count as success; any other
            // outcome skips the notification.
            getOrderCallback(outcome == ActionHandlerOutcome.OrderLookupComplete || outcome == ActionHandlerOutcome.Success || outcome == ActionHandlerOutcome.OrderAlreadyPushed);
        }

        private void getOrderCallback(bool success)
        {
            if (!success)
                return;

            adminOrderModelInspector.NotifyOrderUpdated();
        }
        #endregion

        #region Order Model Changed
        /// <summary>
        /// Rebuilds the menu, flattens bundled items one level into plain scanned items, and copies
        /// the intervention results. It then flips UpdateMenuList so the views redraw.
        /// </summary>
        void updateView()
        {
            menuComponnents = dotsMenuDelegate.GetMenuComponents();

            var smartOrder = GetSmartOrder();
            if (smartOrder == null)
                return;

            List<ScannedItem> newScannedItems = new List<ScannedItem>();
            foreach (var item in smartOrder.items)
            {
                if (item is BundledScannedItem bundledScannedItem)
                    newScannedItems.AddRange(bundledScannedItem.scannedItems);
                else
                    newScannedItems.Add(item);
            }

            adminOrderDetailsTabsModelInspector.ScannedItems = newScannedItems;
            adminOrderDetailsTabsModelInspector.InterventionResults = new List<AbstractInterventionResult>(smartOrder.interventionResults);
            interventionModelInspector.CalculateUnapprovedInterventionCount(smartOrder);

            UpdateMenuList = !UpdateMenuList;
        }
        #endregion

        #region Recalculation

        /// <summary>
        /// Reads a long cached under the order id string and treats zero as already recalculated.
        /// </summary>
        private bool didOrderPerformRecalculation()
        {
            var cacher = SmartResolver.GetInstance<ICacher>();
            long wasLocal = cacher.getLong(GetSmartOrder().id.ToString());
            return wasLocal == 0;
        }

        /// <summary>
        /// Validates the order with its completion left empty. The cache entry for the order is
        /// removed whatever the outcome.
        /// </summary>
        private void performRecalculation()
        {
            var orderValidateHandler = SmartResolver.GetInstance<IOrderValidateActionHandler>();
            // The id is captured before the async run, so cache removal uses this order even if
            // the current order changes meanwhile.
            var orderId = GetSmartOrder().id;
            orderValidateHandler.Initialize(orderId, true, (outcome) => { }, null);

            ExecuteActionHandlerAsync(orderValidateHandler, showHud: true, (outcome) =>
            {
                removeOrderFromCache(orderId);
            });
        }

        void removeOrderFromCache(long orderId)
        {
            var cacher = SmartResolver.GetInstance<ICacher>();
            cacher.removeObjectForKey(orderId.ToString());
        }
        #endregion

        #region Push order to POS
        protected void ExecuteValidationOverrideActionHandler(long orderId, long operatorUserId, ReasonType reason)
        {
            IValidationOverrideActionHandler validationOverrideActionHandler = SmartResolver.GetInstance<IValidationOverrideActionHandler>();
            validationOverrideActionHandler.Initialize(orderId, operatorUserId, reason);
            ExecuteActionHandlerAsync(validationOverrideActionHandler, showHud: true, validationOverrideCallback);
        }

        /// <summary>
        /// A missing reason opens the reasons page. Unapproved interventions show error 206 with a
        /// "go to intervention" button that runs approveAction. Success alerts, clears the reasons,
        /// then reloads and refreshes the order. Other outcomes are ignored.
        /// </summary>
        private void validationOverrideCallback(ActionHandlerOutcome outcome)
        {
            switch (outcome)
            {
                case ActionHandlerOutcome.OverrideReasonRequired:
                    SmartNavigator.Instance.Navigate<ValidationOverrideReasonsViewModel>();
                    break;
                case ActionHandlerOutcome.UnapprovedInterventions:
                    var exception = new SmartException(206, ExceptionLevel.Approve);
                    exception.okText = LanguageUtils.LocalizedString("goToIntervention");
                    SmartPopup.Instance.Confirm(exception, null, approveAction);
                    break;
                case ActionHandlerOutcome.Success:
                    SmartPopup.Instance.Alert(new OrderValidatedSuccessSmartException(), null, () =>
                    {
                        SmartResolver.GetInstance<IValidationOverrideReasonsListModelInspector>().Clear();
                        ExecuteOrderlookupForOrderRefresh(GetSmartOrder(), () => { refresh(null); });
                    });
                    break;
            }
        }

        void IAdminOrderTabDotsMenuActionDelegate.PushOrderToPos()
        {
            var operatorId = GetUserLifecycleManager().GetOpertorId().Value;
            // The first override attempt sends no reason; when one is needed, the handler reports
            // OverrideReasonRequired and the reasons page collects it.
            ExecuteValidationOverrideActionHandler(GetSmartOrder().id, operatorId, null);
        }
        #endregion

        #region Swap device
        public void ShowOrderRecovery()
        {
            showOrderRecovery();
        }
        #endregion

        #region IExecuteActionHandlerDelegate
        /// <summary>
        /// Explicit interface implementation, so handlers refresh the order model rather than
        /// calling this class's own updateView.
        /// </summary>
        void IExecuteActionHandlerDelegate.updateView()
        {
            adminOrderModelInspector.NotifyOrderUpdated();
        }

        void IExecuteActionHandlerDelegate.ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud = true, Action<ActionHandlerOutcome> completion = null)
        {
            ExecuteActionHandlerAsync(actionHandler, showHud, completion);
        }

        #endregion
    }
}
