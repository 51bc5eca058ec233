/*
 * Checks a scanned manager approval barcode with the server, with a local fallback. If the network
 * fails, or the server reports a five-digit error code starting with 80, the barcode still counts
 * as Success when the local barcoder finds it valid.
 */
using System;
using com.mivalin.devices.api;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Tools.Barcoder;

namespace Shared
{
    public class ManagerApprovalCheckActionHandler : ActionHandlerBase, IManagerApprovalCheckActionHandler
    {
        com.mivalin.devices.api.SmartBarcode barcode;

        /// <summary>
        /// Must be set before ExecuteAsync; its Data is both sent to the server and checked
        /// locally.
        /// </summary>
        public void initialize(com.mivalin.devices.api.SmartBarcode barcode)
        {
            this.barcode = barcode;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IManagerApprovalCheckServiceAgent>();
            serviceAgent.initialize(barcode.Data, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }


        private void callback()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            if (checkIsValidBacode())
            {
                outcome = ActionHandlerOutcome.Success;
                return;
            }

            base.handleNetworkException(smartException);
        }

        protected override void ReportError(SmartException smartException)
        {
            var code = smartException.code.ToString();
            // E.g. code 80123 with a valid barcode gives Success; 8012, 81000 or an invalid
            // barcode go to the base error handling.
            if (code.Length == 5 && code.StartsWith("80") && checkIsValidBacode())
            {
                outcome = ActionHandlerOutcome.Success;
                return;
            }

            base.ReportError(smartException);
        }


        private bool checkIsValidBacode()
        {
            return SmartResolver.GetInstance<IManagerApprovalBarcoder>().isValidBarcode(barcode.Data);
        }
    }
}
