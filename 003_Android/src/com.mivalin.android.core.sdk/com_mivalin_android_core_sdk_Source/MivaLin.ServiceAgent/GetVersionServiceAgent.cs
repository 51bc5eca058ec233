/*
 * Asks the server for version information and passes the VersionResponse straight to the caller's
 * handler, with no conversion.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
    public class GetVersionServiceAgent : SmartResponseServiceAgentBase<VersionResponse>, IGetVersionServiceAgent
    {
        private Action<VersionResponse> callback;
        private string                  url;

        /// <inheritdoc />
        public void Initialize(Action<VersionResponse> callback)
        {
            this.callback = callback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetVersionFullURL();
        }

        /// <inheritdoc />
        public async Task Execute()
        {
            // An empty object is sent as the body, so HttpClientParameters sees a non-null obj
            // with no explicit method and chooses POST. With a null obj it would choose GET.
            var obj = new object();
            HttpClientParameters parameters = new HttpClientParameters(url, obj);
            await GeneralAsyncLoad(parameters, successCallback);
        }

        private void successCallback(VersionResponse response)
        {
            callback?.Invoke(response);
        }       
    }
}
