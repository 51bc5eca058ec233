/*
 * Saves a cart array through a resolved service agent and, on success, records the returned id and
 * the scanned cart's weight in shared inspector state. initialize must run before ExecuteAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using com.mivalin.Sampling.core.Contract;
using Shared;
using Shared.MivaLin.Contracts.Requests;
using MivaLin;

namespace com.mivalin.Sampling.core
{
    public class SaveCartSampleActionHandler : ActionHandlerBase, ISaveCartSampleActionHandler
    {
        Cart[] carts;
        ISamplingScanCartModelInspector samplingScanCartModelInspector;
        IWeightSignatureListModelInspector weightSignatureListModelInspector;

        public void initialize(Cart[] carts)
        {
            this.carts = carts;
            samplingScanCartModelInspector = SmartResolver.GetInstance<ISamplingScanCartModelInspector>();
            weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
        }

        public async new Task<ActionHandlerOutcome> ExecuteAsync()
        {
            ISaveCartServiceAgent serviceAgent = SmartResolver.GetInstance<ISaveCartServiceAgent>();
            // successCallback is the only place here that sets outcome, so the value returned
            // below reflects whether it ran.
            serviceAgent.initialize(carts, successCallback);
            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        void successCallback(List<long> response)
        {
            // A null or empty response gives 0, which keeps the scanned cart's existing id; [42,
            // 7] would set it to 42.
            long savedCartId = response == null || response.Count == 0 ? 0 : response[0];

            if (savedCartId != 0)
            {
                weightSignatureListModelInspector.scannedCart.id = savedCartId;
            }

            // These run whether or not an id came back.
            samplingScanCartModelInspector.didScanWave = false;
            samplingScanCartModelInspector.currentCartWeight = weightSignatureListModelInspector.scannedCart.weight;
            outcome = ActionHandlerOutcome.Ok;
        }
    }
}
