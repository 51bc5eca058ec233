/*
 * Connection settings fixed at construction: the queue name, credentials, host and port.
 * SmartRabbitPubSub.connect uses them to build its factory and choose the queue.
 */
namespace Shared {
    public class PubSubParameters {
        public string queue { get; }
        public string userName { get; }
        public string password { get; }
        public string hostName { get; }
        public int port { get; }

        public PubSubParameters(string queue, string userName, string password, string hostName, int port) {
            this.queue = queue;
            this.userName = userName;
            this.password = password;
            this.hostName = hostName;
            this.port = port;
        }
    }
}
