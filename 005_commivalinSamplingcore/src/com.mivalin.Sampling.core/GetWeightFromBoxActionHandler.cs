/*
 * Fetches a box's weight by barcode and stores it on the scan-cart model inspector as the scanned
 * wave weight. Initialize must run before ExecuteAsync. ExecuteAsync passes the barcode and
 * SuccessCallback to a resolved service agent, awaits the base execution and returns the outcome
 * set by either the callback or ReportError.
 */
using System.Threading.Tasks;

using com.mivalin.Sampling.core.Contract;
using Shared;
using MivaLin;

namespace com.mivalin.Sampling.core
{
    public class GetWeightFromBoxActionHandler : ActionHandlerBase, IGetWeightFromBoxActionHandler
    {
        string barcode;

        public void Initialize(string barcode)
        {
            this.barcode = barcode;
        }

        public async new Task<ActionHandlerOutcome> ExecuteAsync()
        {
            IGetWeightFromBoxServiceAgent serviceAgent = SmartResolver.GetInstance<IGetWeightFromBoxServiceAgent>();
            serviceAgent.Initialize(barcode, SuccessCallback);
            await ExecuteAsync(serviceAgent);

            return outcome;
        }

        /// <summary>
        /// Error codes 317 and 304 become their own barcode outcomes and return early, so base
        /// reporting is skipped for them; every other code goes through the base handler.
        /// </summary>
        protected override void ReportError(SmartException exception)
        {
            if (exception.code == 317)
            {
                outcome = ActionHandlerOutcome.SmartBarcodeNotFound;
                return;
            }
            else if (exception.code == 304)
            {
                outcome = ActionHandlerOutcome.SmartBarcodeNotValid;
                return;
            }
            base.ReportError(exception);
        }


        void SuccessCallback(double weight)
        {
            // The weight is stored before the outcome becomes Ok, so a caller that sees Ok can
            // read scannedWaveWeight.
            SmartResolver.GetInstance<ISamplingScanCartModelInspector>().scannedWaveWeight = weight;
            outcome = ActionHandlerOutcome.Ok;
        }
    }
}
