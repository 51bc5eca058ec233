/*
 * Sends a reboot command for the box given by boxId and calls back without data once the base
 * class delivers a result.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class RebootWaverServiceAgent : ServiceAgentBase<object>, IRebootWaverServiceAgent, IServiceAgentBase
    {
        private string boxId;
        private string url;
        private Action successCallback;
        public void Initialize(string boxId, Action successCallback)
        {
            this.boxId = boxId;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetRebootWaveFullUrl();
            this.successCallback = successCallback;
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        /// <summary>
        /// The result object is ignored; successCallback is invoked without a null check, so
        /// Initialize must supply one.
        /// </summary>
        private void callback(object obj)
        {
            successCallback.Invoke();
        }
    }
}
