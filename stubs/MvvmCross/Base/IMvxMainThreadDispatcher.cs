// Stands in for MvvmCross.Base's main-thread dispatcher interface.
using System;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadDispatcher
    {
        bool IsOnMainThread { get; }

        // Runs the action at once when on the main (UI) thread, otherwise posts it there.
        void ExecuteOnMainThread(Action action, bool maskExceptions = true);
    }
}
