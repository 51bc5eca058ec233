/*
 * Requests the current image from a box by id and hands the raw bytes to the caller. Through
 * ByteArrayServiceAgent, a non-JSON body arrives as bytes while a JSON status reply arrives as an
 * empty array.
 */
using System;
using System.Threading.Tasks;
using Shared;
using MivaLin;
using MivaLin.ServiceAgent;
namespace MivaLin.ServiceAgent
{
    public class GetLiveImageServiceAgent : ByteArrayServiceAgent, IGetLiveImageServiceAgent, IServiceAgentBase
    {
        private string url;
        private string boxId;
        private Action<byte[]> successCallback;
        public void Initialize(string boxId, Action<byte[]> successCallback)
        {
            this.boxId = boxId;
            this.successCallback = successCallback;
            url = SmartResolver.GetInstance<IServiceUrlProvider>().GetImageFromBoxFullURL();
        }
        public async Task Execute()
        {
            HttpClientParameters httpClientParameters = new HttpClientParameters(url, boxId);
            await GeneralAsyncLoad(httpClientParameters, callback);
        }
        private void callback(byte[] byteContent)
        {
            // Filters out the empty array that ByteArrayServiceAgent passes for JSON status
            // replies, so the caller is only called with actual image bytes.
            if (byteContent != null && byteContent.Length != 0)
            {
                successCallback.Invoke(byteContent);
            }
        }
    }
}
