// Stands in for MvvmCross.Base.MvxMainThreadDispatchingObject: InvokeOnMainThread for view models and inspectors.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public abstract class MvxMainThreadDispatchingObject
    {
        protected IMvxMainThreadDispatcher Dispatcher => MvxMainThreadDispatcher.Instance;

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            Dispatcher.ExecuteOnMainThread(action, maskExceptions);
        }

        protected Task InvokeOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            var dispatcher = Dispatcher;
            if (dispatcher.IsOnMainThread)
            {
                dispatcher.ExecuteOnMainThread(action, maskExceptions);
                return Task.CompletedTask;
            }
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            dispatcher.ExecuteOnMainThread(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    if (maskExceptions)
                    {
                        MvxTrace.Warn(e, "Exception masked on the main thread");
                        done.SetResult(false);
                    }
                    else
                    {
                        done.SetException(e);
                    }
                }
            }, false);
            return done.Task;
        }
    }
}
