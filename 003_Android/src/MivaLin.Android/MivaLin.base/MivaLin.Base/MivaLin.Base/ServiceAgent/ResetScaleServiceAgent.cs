/*
 * Sends a reset command for the box identified by boxId and reports completion through a
 * parameterless callback. It extends ByteArrayServiceAgent, so both raw-byte replies and JSON Ok
 * replies reach callback.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class ResetScaleServiceAgent : ByteArrayServiceAgent, IResetScaleServiceAgent, IServiceAgentBase
    {
        private string url;
        private string boxId;
        private Action SuccessCallback;
        public void Initialize(string boxId, Action SuccessCallback)
        {
            this.boxId = boxId;
            this.SuccessCallback = SuccessCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetResetBoxFullURL();
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        /// <summary>
        /// The callback fires for any content, including the zero-length array given for JSON
        /// status replies; the decoded text is not passed on.
        /// </summary>
        private void callback(byte[] byteContent)
        {
            string jsonMsg = System.Text.Encoding.UTF8.GetString(byteContent);
            SuccessCallback.Invoke();
        }
    }
}
