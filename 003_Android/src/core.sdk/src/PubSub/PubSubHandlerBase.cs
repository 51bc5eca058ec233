/*
 * Decodes the raw bytes as UTF-8 JSON into T and passes the result to handleRequest; handle
 * ignores the boolean that handleRequest returns.
 */
using Newtonsoft.Json;
using System.Text;

namespace Shared {
    public abstract class PubSubHandlerBase<T> : PubSubHandler, IPubSubHandler {
        protected abstract bool handleRequest(T request);

        public void handle(byte[] data) {
            var request = deserialize(data);
            handleRequest(request);
        }

        private T deserialize(byte[] data) {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
        }
    }
}
