/*
 * Runs an action handler asynchronously, with a HUD by default and an optional outcome callback,
 * and updates the view.
 */
using System;

namespace Shared
{
    public interface IExecuteActionHandlerDelegate
    {
        void ExecuteActionHandlerAsync(IActionHandlerBase actionHandler, bool showHud = true, Action<ActionHandlerOutcome> completion = null);

        void updateView();
    }
}
