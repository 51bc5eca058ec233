/*
 * Holds one shared pub/sub client built from the app configuration. connect reuses the client
 * while the configured host is unchanged; otherwise it drops the old client and connects a new one
 * on a background task. A non-null rabbitPubSub is what counts as connected.
 */
using System.Threading.Tasks;

namespace Shared {
    public class PubSubConnector {
        private IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
        private static PubSubConnector _instance;
        private ISmartRabbitPubSub rabbitPubSub;
        private string hostName;

        private PubSubConnector() {
        }

        public static PubSubConnector Instance {
            get {
                if (_instance == null)
                    _instance = new PubSubConnector();
                return _instance;
            }
        }

        /// <summary>
        /// This is set before the client's connect call finishes, and cleared again if that call
        /// throws.
        /// </summary>
        private bool isConnected => rabbitPubSub != null;

        public void connect(string queueName) {
            SmartAppConfiguration smartAppConfiguration = applicationLifecycleManager.GetAppConfiguration();
            var hostName = smartAppConfiguration.pubSubConfiguration.host;
            // A repeat call with the same host returns here, even for a different queueName.
            if (isConnected) {
                if (this.hostName == hostName)
                    return;
                else
                    disconnect();
            }
            this.hostName = hostName;
            var port = smartAppConfiguration.pubSubConfiguration.port;
            var userName = smartAppConfiguration.pubSubConfiguration.userName;
            var password = smartAppConfiguration.pubSubConfiguration.password;
            // The host is already stored, but an empty credential or port 0 leaves no client.
            if (string.IsNullOrEmpty(hostName) || string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password) || port == 0) {
                return;
            }
            var pubSubParameters = new PubSubParameters(queueName, userName, password, hostName, port);
            // connect returns before the connection attempt completes.
            Task.Run(() => {
                rabbitPubSub = SmartResolver.GetInstance<ISmartRabbitPubSub>();
                try {
                    rabbitPubSub.connect(pubSubParameters);
                } catch (System.Exception) {
                    rabbitPubSub = null;
                }
            });
        }

        public void disconnect() {
            rabbitPubSub?.disconnect();
            // Clearing the client lets the next connect build a new one.
            rabbitPubSub = null;
        }
    }
}
