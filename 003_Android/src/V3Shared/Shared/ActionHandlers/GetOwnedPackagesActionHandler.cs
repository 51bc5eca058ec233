/*
 * Requests the scanned items already owned in the store whose id Initialize supplies, stores them
 * as the transaction lifecycle manager's known scanned items and sets the outcome to Success.
 * Initialize should run before ExecuteAsync; otherwise the store id is 0 and no error callback is
 * set.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using System.Collections.Generic;
using System;

namespace Shared
{
    public class GetOwnedPackagesActionHandler : ActionHandlerBase, IGetOwnedPackagesActionHandler
    {
        private long storeId;
        private Action<SmartException> errorCallback;
        public void Initialize(long storeId, Action<SmartException> errorCallback)
        {
            this.storeId = storeId;
            this.errorCallback = errorCallback;
        }

        async public Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetOwnedPackagesServiceAgent>();
            serviceAgent.Initialize(storeId, successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void successCallback(List<ScannedItem> ownedPackages)
        {
            SmartResolver.GetInstance<ITransactionLifecycleManager>().SetKnownScannedItems(ownedPackages);
            generateOutcome();
        }

        private void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        /// <summary>
        /// A supplied error callback replaces base error handling entirely, so the base reporter is
        /// skipped; without one, base ReportError runs.
        /// </summary>
        protected override void ReportError(SmartException smartException)
        {
            if (errorCallback != null) {
                errorCallback.Invoke(smartException);
                return;
            }
            base.ReportError(smartException);
        }
    }
}
