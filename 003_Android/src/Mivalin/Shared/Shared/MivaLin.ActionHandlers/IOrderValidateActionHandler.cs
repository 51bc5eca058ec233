/*
 * Two ways to initialize an order validation: from a wave barcode and cart number, or with a
 * revalidate flag. Both take a warning callback, and both take an optional error callback.
 */
using System;

namespace Shared
{
    public interface IOrderValidateActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, string waveBarcode, int cartNumber, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null);

        void Initialize(long orderId, bool reValidate, Action<ActionHandlerOutcome> warningCallback, Action<SmartException> errorCallback = null);
    }
}
