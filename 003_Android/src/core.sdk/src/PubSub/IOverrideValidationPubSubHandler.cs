/*
 * Pub-sub handler type that adds nothing to IPubSubHandler's handle.
 */
namespace Shared
{
    public interface IOverrideValidationPubSubHandler : IPubSubHandler
    {
    }
}
