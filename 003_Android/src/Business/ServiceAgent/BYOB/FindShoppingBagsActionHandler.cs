/*
 * Loads the bag types for a store. Initialize keeps the store id, ExecuteAsync gives it and
 * successCallBack to the service agent, and the callback stores the list in the model inspector's
 * ShoppingBagTypes, which mergeShoppingBagTypesWithOrder later reads.
 */
using MivaLin.ServiceAgent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared
{
    public class FindShoppingBagsActionHandler : ActionHandlerBase, IFindShoppingBagsActionHandler
    {
        private long storeId;

        public void Initialize(long storeId)
        {
            this.storeId = storeId;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var agent = SmartResolver.GetInstance<IFindShoppingBagsServiceAgent>();
            agent.Initialize(successCallBack, storeId);

            await ExecuteAsync(agent);

            return outcome;
        }

        private void successCallBack(List<ShoppingBag> shoppingBags)
        {
            SmartResolver.GetInstance<IBYOBModelInspector>().ShoppingBagTypes = shoppingBags;
            outcome = ActionHandlerOutcome.Success;
        }

        /// <summary>
        /// Errors, warnings and network failures leave outcome as it was.
        /// </summary>
        protected override void ReportError(SmartException smartException){}
        protected override void ReportWarning(SmartWarning smartWarning){}
        protected override void handleNetworkException(SmartException smartException){}
    }
}
