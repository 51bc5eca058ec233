/*
 * Sets up an operator's override of an order's validation for a given reason.
 */
namespace Shared
{
    public interface IValidationOverrideActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, long operatorUserId, ReasonType reason);
    }
}
