/*
 * Opens a pub/sub connection from PubSubParameters and closes it with disconnect.
 */
namespace Shared
{
    public interface ISmartRabbitPubSub
    {
        void connect(PubSubParameters pubSubParameters);
        void disconnect();
    }


}
