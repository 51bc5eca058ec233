/*
 * Loads a list of app configuration contracts from the URL that IServiceUrlProvider gives for the
 * mobile configuration V4. The resolved IAppConfigurationConverter turns the list into one
 * SmartAppConfiguration, which goes to the success callback if one is set. initialize must run
 * before Execute, since it sets the URL; without it, the URL is null.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Converters;

namespace Shared
{
    [System.Obsolete("[3.16.0] AppConfigurationServiceAgent is deprecated, please use MobileConfigurationServiceAgent instead")]
    public class AppConfigurationServiceAgent : ServiceAgentBase<List<AppConfigContract>>, IAppConfigurationServiceAgent
	{
	    private Action<SmartAppConfiguration> successCallback;
        private string url;

        public void initialize(Action<SmartAppConfiguration> successCallback)
		{
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetMobileConfigurationV4();
            this.successCallback = successCallback;
		}

        async public Task Execute()
		{
			var parameters = new HttpClientParameters(url, new object());
		    await GeneralAsyncLoad(parameters, callback);
		}

        private void callback(List<AppConfigContract> response)
	    {
            var appConfigConverter = SmartResolver.GetInstance<IAppConfigurationConverter>();
            successCallback?.Invoke(appConfigConverter.Convert(response));
        }

    }
}
