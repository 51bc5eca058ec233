/*
 * Drives the admin interventions tab: it lists triggered intervention results, approves one, and
 * removes scanned items. Each action goes through a handler resolved from SmartResolver and run by
 * ExecuteActionHandlerAsync. After an approval or a successful removal, it fetches the current
 * order again and recomputes the unapproved intervention count. Removal outcomes also pass through
 * removeItemsCallback, which starts releasing the order on a scan error and shows a splash screen
 * once the release succeeds.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
    public class AdminOrderInterventionsViewModel : BaseViewModel, IExecuteActionHandlerDelegate
    {
        public IOrderPageDelegate pageDelegate { get; set; }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
        }

        public void ExecuteApproveIntervention(AbstractInterventionResult interventionResult, Action interventionApprovedCallback)
        {
            var interventionModelInspector = SmartResolver.GetInstance<IInterventionModelInspector>();

            IApproveInterventionActionHandler approveInterventionHandler = SmartResolver.GetInstance<IApproveInterventionActionHandler>();
            var userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            // The approver is written onto the caller's result object before Initialize, so the
            // handler receives it.
            interventionResult.approverId = userLifecycleManager.GetOperatorName();
            approveInterventionHandler.Initialize(GetSmartOrder().id, interventionResult);
            ExecuteActionHandlerAsync(approveInterventionHandler, true, (outcome) =>
            {
                // Listeners are told the order changed even when approval failed; a failure only
                // stops the recount and the callbacks.
                SmartResolver.GetInstance<IAdminOrderModelInspector>().NotifyOrderUpdated();

                if (outcome == ActionHandlerOutcome.Failed)
                    return;
                
                // The order is read again after the handler finishes, so the count reflects the
                // updated order.
                var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                interventionModelInspector.CalculateUnapprovedInterventionCount(order);
                interventionApprovedCallback.Invoke();
                SmartResolver.GetInstance<IInterverntionApprovedListener>()?.OnIntervertionApproved(this);
            });
        }

        public void remove(List<ScannedItem> items, Action callback)
        {
            var convertedItems = new BarcodeParametersConverter().Convert(items);
            // removeAll is false, so only the listed items are removed.
            ExecuteRemoveItemsActionHandler(convertedItems, removeAll: false, callback);
        }

        /// <summary>
        /// Intervention stays enabled when there is no order or no status; only Expired, Cancelled
        /// and Paid disable it.
        /// </summary>
        public bool isInterventionEnabled()
        {
            var orderStatus = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder()?.status;
            if (orderStatus == null)
                return true;

            return orderStatus != OrderStatus.Expired && orderStatus != OrderStatus.Cancelled && orderStatus != OrderStatus.Paid;
        }

        /// <summary>
        /// With no argument, it uses the current order's results, or an empty list when there is no
        /// order.
        /// </summary>
        public List<AbstractInterventionResult> GetInterventionResults(List<AbstractInterventionResult> interventionResults = null)
        {
            if (interventionResults == null)
            {
                var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                if (smartOrder != null)
                    interventionResults = smartOrder.interventionResults;
                else
                    interventionResults = new List<AbstractInterventionResult>();
            }

            var triggeredResults = new List<AbstractInterventionResult>();
            foreach (var result in interventionResults)
            {
                if (result.triggered) triggeredResults.Add(result);
            }

            // Uses the elements' default comparison, so AbstractInterventionResult must be
            // comparable or List.Sort throws InvalidOperationException.
            triggeredResults.Sort();

            return triggeredResults;
        }

        public void goToEditShoopingBags()
        {
            SmartResolver.GetInstance<IAdminNavigatior>().NavigateToEditOwnBags();
        }

        #region remove items

        void ExecuteRemoveItemsActionHandler(List<BarcodeParameters> barcodeParameters, bool removeAll, Action interventionApprovedCallback)
        {
            var interventionModelInspector = SmartResolver.GetInstance<IInterventionModelInspector>();
            IRemoveMultipleItemsActionHandler handler = SmartResolver.GetInstance<IRemoveMultipleItemsActionHandler>();
            var smartOrder = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            // Needs a current order, since its id is read directly. removeItemsCallback is handed
            // to the handler and is also called on success below; it acts only on ScanError.
            handler.Initialize(smartOrder.id, barcodeParameters, removeAll, removeItemsCallback);
            ExecuteActionHandlerAsync(handler, true, (outcome) =>
            {
                // Outcomes other than Success call neither callback here.
                if (outcome == ActionHandlerOutcome.Success)
                {
                    removeItemsCallback(outcome);
                    interventionApprovedCallback.Invoke();
                    var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
                    interventionModelInspector.CalculateUnapprovedInterventionCount(order);
                }
            });
        }

        private void removeItemsCallback(ActionHandlerOutcome outcome)
        {
            if (outcome == ActionHandlerOutcome.ScanError)
            {
                executeReleaseOrderActionHandler();
            }
        }

        protected void executeReleaseOrderActionHandler()
        {
            IReleaseOrderActionHandler releaseOrderHandler = SmartResolver.GetInstance<IReleaseOrderActionHandler>();
            var order = SmartResolver.GetInstance<ITransactionLifecycleManager>().GetSmartOrder();
            releaseOrderHandler.Initialize(order.id, false);
            // On success the splash screen is shown; on any other outcome nothing further happens.
            ExecuteActionHandlerAsync(releaseOrderHandler, true, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                    SmartResolver.GetInstance<IReleaseOrder>().ShowSplashScreen();
            });
        }
        #endregion

        public void refreshOrder(Action completion)
        {
            pageDelegate?.refresh(completion);
        }

        public void updateView()
        {
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base class method, so code
        /// holding only the delegate interface can run handlers through this view model.
        /// </summary>
        void IExecuteActionHandlerDelegate.ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud = true, Action<ActionHandlerOutcome> completion = null)
        {
            ExecuteActionHandlerAsync(actionHandler, showHud, completion);
        }
    }
}
