/*
 * Sets up customer validation for a device, with an optional existing card contract and an
 * optional error callback.
 */
using System;

namespace Shared
{
    public interface IValidateCustomerActionHandler : IActionHandlerBase
    {
        void Initialize(string customerId, long deviceId, string existingCustomerCardContract = null, Action<SmartException> errorCallback = null);
    }
}
