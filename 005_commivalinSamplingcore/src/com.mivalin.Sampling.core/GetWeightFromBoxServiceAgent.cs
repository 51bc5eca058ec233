/*
 * Posts a box request built from the barcode to the weight-by-barcode URL and passes the returned
 * weight to the success callback set in Initialize. A weight of exactly zero first raises an alert
 * carrying CartZeroWeightException. In that case the callback runs only from the alert's
 * completion action, so zero still reaches the caller, but only after the alert.
 */
using System;
using System.Threading.Tasks;

using com.mivalin.Sampling.core.Contract;
using Shared;
using MivaLin;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
    public class GetWeightFromBoxServiceAgent : ServiceAgentBase<double>, IGetWeightFromBoxServiceAgent
    {
        string barcode;

        Action<double> successCallback;

        public void Initialize(string barcode, Action<double> successCallback)
        {
            this.barcode = barcode;
            this.successCallback = successCallback;
        }

        public new async Task Execute()
        {
            var request = new SmartBoxRequest(barcode);
            var param = new HttpClientParameters(SmartResolver.GetInstance<IServiceUrlProvider>().GetWeightFromBoxByBarcodeFullURL(), request);
            await GeneralAsyncLoad(param, callback);
        }

        void callback(double weight)
        {
            // CompareTo returns 0 only for an exact zero, so a tiny non-zero weight such as 0.001
            // takes the direct path.
            if (weight.CompareTo(0) == 0)
            {
                CartZeroWeightException exception = new CartZeroWeightException();
                SmartPopup.Instance.Alert(exception, null, () =>
                {
                    successCallback?.Invoke(weight);
                });
            }
            else
            {
                successCallback?.Invoke(weight);
            }
      
        }
    }
}
