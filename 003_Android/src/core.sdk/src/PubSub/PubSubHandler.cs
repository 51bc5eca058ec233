/*
 * Empty abstract base that PubSubHandlerBase derives from.
 */
namespace Shared {
    public abstract class PubSubHandler {
    }
}
