/*
 * Envelope for a pub/sub message: messageType selects the handler, and messageBody carries the
 * payload bytes.
 */
namespace Shared {
    public class SmartPubSuMessage {
        public PubSubMessageType messageType { get; set; }
        public byte[] messageBody { get; set; }

        public string messageId { get; set; }
    }
}
