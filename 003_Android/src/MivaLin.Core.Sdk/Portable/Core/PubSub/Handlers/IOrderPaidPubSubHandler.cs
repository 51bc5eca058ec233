/*
 * Marker interface that extends IPubSubHandler without adding any members of its own.
 */
namespace Shared
{
    public interface IOrderPaidPubSubHandler : IPubSubHandler
    {
    }
}
