/*
 * Receives a published message as raw bytes through handle.
 */
namespace Shared
{
    public interface IPubSubHandler
    {
        void handle(byte[] data);
    }
}
