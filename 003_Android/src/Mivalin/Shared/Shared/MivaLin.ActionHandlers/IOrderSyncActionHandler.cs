/*
 * An action handler initialized with an order, shopper, device and a warning-outcome callback.
 */
using System;

namespace Shared
{
    public interface IOrderSyncActionHandler : IActionHandlerBase
    {
        void Initialize(SmartOrder smartOrder, Shopper shopper, Device device, Action<ActionHandlerOutcome> warningCallback);
    }
}
