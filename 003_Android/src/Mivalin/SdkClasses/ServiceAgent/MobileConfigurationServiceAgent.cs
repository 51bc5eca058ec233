/*
 * Loads the mobile configuration as a MobileConfigurationResponse and converts it into a
 * SmartAppConfiguration for the caller, through an IMobileConfigurationConverter resolved from
 * SmartResolver. The URL is fixed in initialize, which must run before Execute.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Responses;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class MobileConfigurationServiceAgent : SmartResponseServiceAgentBase<MobileConfigurationResponse>, IMobileConfigurationServiceAgent, IServiceAgentBase
    {
        private Action<SmartAppConfiguration> successCallback;
        private string url;
        public void initialize(Action<SmartAppConfiguration> successCallback)
        {
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetMobileConfiguration();
            this.successCallback = successCallback;
        }
        public async Task Execute()
        {
            // A fresh object with no members is passed as the parameter, so no caller data goes
            // into the request.
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, new object());
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(MobileConfigurationResponse response)
        {
            IMobileConfigurationConverter converter = SmartResolver.GetInstance<IMobileConfigurationConverter>();
            successCallback?.Invoke(converter.Convert(response));
        }
    }
}
