/*
 * Reads the live weight of a box: Execute sends the box id to the weight endpoint, and the string
 * result is parsed to a double before the caller's callback receives it.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Shared;
namespace MivaLin.ServiceAgent
{
    public class GetLiveWeightServiceAgent : ServiceAgentBase<string>, IGetLiveWeightServiceAgent, IServiceAgentBase
    {
        private string boxId;
        private string url;
        private Action<double> successCallback;
        public void Initialize(string boxId, Action<double> successCallback)
        {
            this.boxId = boxId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetWeightFromBoxFullURL();
            this.successCallback = successCallback;
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        public void callback(string liveWeight)
        {
            // The "en" culture fixes the decimal separator to a dot, so "12.5" yields 12.5, while
            // "12,5" reads the comma as a group separator and yields 125; a non-numeric string
            // throws FormatException.
            CultureInfo ci = new CultureInfo("en");
            double dLiveWeight = double.Parse(liveWeight, ci);
            successCallback.Invoke(dLiveWeight);
        }
    }
}
