/*
 * Three flow steps, each taking an optional executor that defaults to null. The executor runs an
 * action handler with a boolean flag and calls back with the handler's outcome.
 */
using System;

namespace Shared
{
    public interface ILocalizationUtil
    {
        void DidScanCart(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);

        void NavigateWithActiveOrder(bool shouldDelayScanner = false, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);

        void SignInCompleted(Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync = null);
    }
}
