/*
 * Applies shopping-bag changes to an order through service agents. One Initialize overload takes
 * scanned bags and sorts them into additions and removals by the sign of their quantity. The other
 * takes barcode-entry parameters with a quantity. ExecuteAsync then awaits an add agent, a remove
 * agent and a parameter-based add agent in that order, each only when it has work. A successful
 * agent call goes through callback, which stores the returned order and marks success. A network
 * failure records the same changes offline and marks the outcome Offline.
 */
using MivaLin.ServiceAgent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.MivaLin.ViewModel.ActionHandler.Items;

namespace Shared
{
    public class ChangeShoppingBagsActionHandler : ChangeOrderActionHandler, IChangeShoppingBagsActionHandler
    {
        private List<ScannedShoppingBag> bagsToAdd;
        private List<ScannedShoppingBag> bagsToRemove;
        private BarcodeEntryParameters parameters;
        private int qty;

        private long orderId;

        /// <summary>
        /// Fields set by the other Initialize overload are not reset here, so on a reused instance
        /// both kinds of change can run in one ExecuteAsync.
        /// </summary>
        public void Initialize(List<ScannedShoppingBag> bags, long orderId)
        {
            bagsToAdd = new List<ScannedShoppingBag>();
            bagsToRemove = new List<ScannedShoppingBag>();

            // Must run after both lists are created, because it appends to them.
            seperateShoppingBagsList(bags);

            this.orderId = orderId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            // The null check covers an instance set up only through the parameter overload, where
            // these lists were never created.
            if(bagsToAdd != null && bagsToAdd.Count > 0)
            {
                var addBagsAgent = SmartResolver.GetInstance<IAddShoppingBagsServiceAgent>();

                addBagsAgent.Initialize(bagsToAdd, orderId, callback);

                await ExecuteAsync(addBagsAgent);
            }

            if (bagsToRemove != null && bagsToRemove.Count > 0)
            {
                var removeBagsAgent = SmartResolver.GetInstance<IRemoveShoppingBagsServiceAgent>();

                removeBagsAgent.Initialize(bagsToRemove, orderId, callback);

                await ExecuteAsync(removeBagsAgent);
            }

            // A qty of zero or below skips this agent even when parameters are set.
            if (parameters != null && qty > 0)
            {
                var agent = SmartResolver.GetInstance<IAddShoppingBagsServiceAgent>();

                agent.Initialize(parameters, qty, orderId, callback);

                await ExecuteAsync(agent);
            }

            // Returns whatever callback or handleNetworkException last set in the shared outcome
            // field.
            return outcome;
        }

        public void Initialize(BarcodeEntryParameters parameters, int qty, long orderId)
        {
            this.orderId = orderId;
            this.parameters = parameters;
            this.qty = qty;
        }

        /// <summary>
        /// Passed to every agent: the caller's successCallback runs first, then the returned order
        /// replaces the lifecycle manager's current order, then the outcome becomes Success.
        /// </summary>
        private void callback(SmartOrder order, Shopper shopper)
        {
            successCallback(order, shopper);
            transactionLifecycleManager.SetSmartOrder(order);
            outcome = ActionHandlerOutcome.Success;
        }

        private void seperateShoppingBagsList(List<ScannedShoppingBag> bags)
        {
            foreach (var bag in bags)
            {
                // Bags with quantity zero go into neither list and are dropped.
                if (bag.quantity > 0)
                {
                    bagsToAdd.Add(bag);
                }
                else if (bag.quantity < 0)
                {
                    // Flips the sign on the caller's own bag object, so a bag at -2 is stored with
                    // quantity 2 and that change is visible outside.
                    bag.quantity *= -1;
                    bagsToRemove.Add(bag);
                }
            }
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            var handler = new OfflineBagHandler();
            if (bagsToAdd != null)
            {
                foreach (var bag in bagsToAdd)
                {
                    handler.addOrUpdateOfflineItemInActiveOrder(bag, bag.quantity);
                    handler.removeItemFromActiveOrderListIfNeccessary();
                }
            }

            if (bagsToRemove != null)
            {
                foreach (var bag in bagsToRemove)
                {
                    // Removals are kept with positive quantities, so they are negated back here: a
                    // stored 2 is recorded offline as a change of -2.
                    handler.addOrUpdateOfflineItemInActiveOrder(bag, -bag.quantity);
                    handler.removeItemFromActiveOrderListIfNeccessary();
                }
            }

            if (parameters != null)
            {
                // The parameter path has no bag object, so one is built from the entry's barcode,
                // the quantity and the action.
                var offlineBag = handler.generateOfflineShoppingBag(parameters.barcode, qty, parameters.action);
                handler.addOrUpdateOfflineItemInActiveOrder(offlineBag, qty);
                handler.removeItemFromActiveOrderListIfNeccessary();
            }

            outcome = ActionHandlerOutcome.Offline;
        }
    }
}
