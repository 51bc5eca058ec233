/*
 * Posts an order to the cashier and turns the result into an action handler outcome. Initialize
 * stores the order id, items and optional error callback, and stamps each item with its split
 * quantity from the split-bill inspector. It must be called before ExecuteAsync, which runs the
 * post-order service agent through the base class and returns the outcome set by the callbacks.
 */
using MvvmCross.Core;
using Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using com.mivalin.payment.cashier.core.ServiceAgent;

namespace com.mivalin.payment.cashier.core
{
    public class PostOrderActionHandler : ChangeOrderActionHandler, IPostOrderActionHandler
    {
        private long orderId;
        private List<ScannedItem> scannedItems;
        private Func<SmartException, bool> errorCallback;
        private ISplitBillModelInspector splitBillModelInspector;

        public void Initialize(long orderId, List<ScannedItem> scannedItems, Func<SmartException, bool> errorCallback = null)
        {
            this.orderId = orderId;
            this.scannedItems = scannedItems;
            this.errorCallback = errorCallback;
            this.splitBillModelInspector = SmartResolver.GetInstance<ISplitBillModelInspector>();
            var splitItems = this.splitBillModelInspector.splitItems;
            // With no split items, the items keep their existing splittedQuantity. Otherwise items
            // missing from the map get 0. For example, with the map {"A": 2}, item A gets 2 and
            // item B gets 0.
            if (splitItems == null || splitItems.Count == 0) return;
            foreach (var scannedItem in scannedItems)
            {
                var outputQty = 0;
                if (splitItems.ContainsKey(scannedItem.scannedBarcode.Data))
                {
                    outputQty = splitItems[scannedItem.scannedBarcode.Data];
                }
                scannedItem.splittedQuantity = outputQty;
            }
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IPostOrderServiceAgent>();
            serviceAgent.Initialize(orderId, scannedItems, successCallback);
            await base.ExecuteAsync(serviceAgent);

            // outcome is whatever successCallback, ReportWarning or ReportError set during the
            // awaited call.
            return outcome;
        }

        protected override void successCallback(SmartOrder order, Shopper shopper)
        {
            base.successCallback(order, shopper);
            // Clear splitted / aprroved items
            this.splitBillModelInspector.clear();
            var transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager.SetSmartOrder(order);
            generateOutcome(order);
        }

        private void generateOutcome(SmartOrder order)
        {
            // The outcome is always POST_ORDER_AND_FINALIZE, whatever the order contains.
            outcome = ActionHandlerOutcome.POST_ORDER_AND_FINALIZE;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            // Network exceptions take the same path as service errors, so the error callback sees
            // them too.
            ReportError(smartException);
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            // Code 206 means the order needs approval and is not forwarded to the base class.
            if (smartWarning.code == 206)
            {
                outcome = ActionHandlerOutcome.POST_ORDER_NEEDS_APPROVAL;
                return;
            }

            base.ReportWarning(smartWarning);
        }

        protected override void ReportError(SmartException smartException)
        {
            // Code 206 marks the order as needing approval. Any other error goes first to the
            // caller's callback, and reaches the base handler only if there is no callback or it
            // returns false.
            if (smartException.code == 206)
            {
                outcome = ActionHandlerOutcome.POST_ORDER_NEEDS_APPROVAL;
            }
            else if (errorCallback is not null && errorCallback(smartException))
            {

            }
            else
            {
                base.ReportError(smartException);
            }
        }
    }
}
