/*
 * Asks the server which data pattern a scanned barcode string matches. initialize stores the
 * barcode and callback and resolves the URL. Execute wraps the barcode in a DataPatternRequest and
 * posts it through GeneralAsyncLoad, and successCallback converts the dataPatternType contract
 * into a DataPatternType for the caller.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
namespace MivaLin.ServiceAgent
{
    public class RecognizeDataPatternServiceAgent : ServiceAgentBase<DataPatternResponse>, IRecognizeDataPatternServiceAgent, IServiceAgentBase
    {
        private string barcodeData;
        private Action<DataPatternType> callback;
        private string url;
        /// <summary>
        /// Must be called before Execute, which reads the barcodeData and url set here.
        /// </summary>
        public void initialize(string barcodeData, Action<DataPatternType> callback)
        {
            this.barcodeData = barcodeData;
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDataPatternRecognizeFullUrl();
        }
        public async Task Execute()
        {
            Shared.MivaLin.Contracts.Requests.DataPatternRequest dataPatternRequest = new Shared.MivaLin.Contracts.Requests.DataPatternRequest(barcodeData);
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, dataPatternRequest);
            await GeneralAsyncLoad(httpClientParameters, successCallback);
        }
        private void successCallback(DataPatternResponse response)
        {
            // Conversion runs on every response, even when no callback was supplied; only the
            // final invoke is skipped on null.
            Shared.MivaLin.Contracts.Model.DataPatternContract contract = response.dataPatternType;
            DataPatternType converted = new DataPatternConverter().convert(contract);
            callback?.Invoke(converted);
        }
    }
}
