// Stands in for MvvmCross's main-thread dispatcher registration. Until the platform installs its own
// dispatcher (MvxAndroidApplication does), actions run on the calling thread.
using System;

namespace MvvmCross.Base
{
    public static class MvxMainThreadDispatcher
    {
        private static IMvxMainThreadDispatcher instance = new ImmediateDispatcher();

        public static IMvxMainThreadDispatcher Instance
        {
            get { return instance; }
            set { instance = value ?? new ImmediateDispatcher(); }
        }

        internal static void Run(Action action, bool maskExceptions)
        {
            if (!maskExceptions)
            {
                action();
                return;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Exception masked on the main thread");
            }
        }

        private class ImmediateDispatcher : IMvxMainThreadDispatcher
        {
            public bool IsOnMainThread => true;

            public void ExecuteOnMainThread(Action action, bool maskExceptions = true) => Run(action, maskExceptions);
        }
    }
}
