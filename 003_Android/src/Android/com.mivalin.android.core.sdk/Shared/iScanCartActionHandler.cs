/*
 * Sets up a cart barcode action and reports warnings through an ActionHandlerOutcome callback.
 */
using com.mivalin.devices.api;
using System;

namespace Shared
{
    public interface iScanCartActionHandler : IActionHandlerBase
    {
        void Initialize(SmartBarcode barcode, ScanCartAction action, Action<ActionHandlerOutcome> warningCallback);
    }
}
