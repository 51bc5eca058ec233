/*
 * Groups SmartAction items into one runnable handler; addAction returns the pack so adds can be
 * chained. The delegate is told when each action starts and finishes, plus a callback carrying the
 * whole list and an outcome.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface ISmartActionPackDelegate
    {
        void onAllActionsFinished(List<SmartAction> mActionsList, ActionHandlerOutcome outcome);

        void onActionFinished(SmartAction smartAction, ActionHandlerOutcome outcome);

        void onActionStart(SmartAction smartAction);
    }

    public interface ISmartActionPack : IActionHandlerBase
    {
        void runActions();

        ISmartActionPack addAction(SmartAction action);

        List<SmartAction> actions { get; }
    }
}
