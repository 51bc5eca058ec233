/*
 * An action handler initialized with an order id, a list of barcode parameters, a remove-all flag
 * and a warning-outcome callback.
 */
using System;
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared
{
    public interface IRemoveMultipleItemsActionHandler : IActionHandlerBase
    {
        void Initialize(long orderId, List<BarcodeParameters> barcodeParameters, bool removeAll, Action<ActionHandlerOutcome> warningCallback);
    }
}
