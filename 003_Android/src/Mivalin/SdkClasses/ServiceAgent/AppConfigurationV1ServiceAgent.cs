/*
 * Loads the mobile configuration from the V1 endpoint as a list of AppConfigContract entries and
 * hands a single SmartAppConfiguration to the caller. The converter is resolved from
 * SmartResolver, so its implementation depends on registration.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class AppConfigurationV1ServiceAgent : ServiceAgentBase<List<AppConfigContract>>, IAppConfigurationV1ServiceAgent, IServiceAgentBase
    {
        private Action<SmartAppConfiguration> successCallback;
        private string url;
        public void initialize(Action<SmartAppConfiguration> successCallback)
        {
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetMobileConfigurationV1Url();
            this.successCallback = successCallback;
        }
        public async Task Execute()
        {
            // The fixed "mobile_category" string is the only parameter sent; apart from the URL,
            // nothing set in initialize affects the request.
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, "mobile_category");
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(List<AppConfigContract> response)
        {
            IAppConfigurationConverter converter = SmartResolver.GetInstance<IAppConfigurationConverter>();
            successCallback?.Invoke(converter.Convert(response));
        }
    }
}
