/*
 * Loads the historical weight signatures for an operator, and optionally a store, into the weight
 * signature list model inspector. Call initialize before ExecuteAsync, because initialize also
 * resolves the model inspector that the callback writes to. ExecuteAsync hands the ids and
 * callback to the service agent and returns the outcome. The outcome becomes Ok only if the
 * callback ran without cancellation.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

using com.mivalin.Sampling.core.Contract;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using MivaLin;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
    public class HistoricalWeightSignaturesActionHandler : ActionHandlerBase, IHistoricalWeightSignaturesActionHandler
    {
        long operatorId = 0;
        long? storeId;
        /// <summary>
        /// When true, network exceptions, warnings and errors are swallowed instead of passed to
        /// the base reporting, so a background load can fail silently.
        /// </summary>
        bool skipErrorHandling = false;
        IWeightSignatureListModelInspector modelInspector;

        /// <summary>
        /// storeId may be null, and it is passed to the request unchanged.
        /// </summary>
        public void initialize(long operatorId, long? storeId, bool skipErrorHandling = false)
        {
            this.operatorId = operatorId;
            this.storeId = storeId;
            this.skipErrorHandling = skipErrorHandling;
            modelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
        }

        public async new Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var humanWeighSignaturesServiceAgent = SmartResolver.GetInstance<IHistoricalWeightSignaturesServiceAgent>();
            humanWeighSignaturesServiceAgent.Initialize(operatorId, storeId, callback);
            await ExecuteAsync(humanWeighSignaturesServiceAgent);
            return outcome;
        }

        /// <summary>
        /// The base handler runs only when skipErrorHandling is false; otherwise the failure leaves
        /// the outcome as it was.
        /// </summary>
        protected override void handleNetworkException(SmartException smartException)
        {
            if (!skipErrorHandling)
            {
                base.handleNetworkException(smartException);
            }
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            if (!skipErrorHandling)
            {
                base.ReportWarning(smartWarning);
            }
        }

        protected override void ReportError(SmartException smartException)
        {
            if (!skipErrorHandling)
            {
                base.ReportError(smartException);
            }
        }

        /// <summary>
        /// A result that arrives after cancellation is dropped, so the model inspector keeps its
        /// previous list and no Ok outcome is set.
        /// </summary>
        void callback(List<ItemWeightSignatureHeader> weightSignatures)
        {
            if (canceled)
                return;

            modelInspector.weightSignatures = weightSignatures;
            generateOutcome();
        }

        void generateOutcome()
        {
            outcome = ActionHandlerOutcome.Ok;
        }
    }
}
