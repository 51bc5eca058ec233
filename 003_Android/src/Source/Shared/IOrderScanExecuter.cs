/*
 * Handles a scanned order barcode: execute takes a recovery flag and two callbacks, each given a
 * long or a string plus this executer.
 */
using System;
using com.mivalin.devices.api;

namespace Shared
{
    public interface IOrderScanExecuter
    {
        void execute(SmartBarcode barcode, bool isRecovery, Action<long, IOrderScanExecuter> orderRecoveryAction, Action<string, IOrderScanExecuter> orderScanAction);

        void navigate(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync);
    }
}
