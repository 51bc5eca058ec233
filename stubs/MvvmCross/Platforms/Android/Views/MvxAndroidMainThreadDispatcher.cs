// Stands in for MvvmCross's Android main-thread dispatcher: runs at once on the UI thread (the main Looper's),
// otherwise posts to it through a Handler. Before any thread runs the main Looper, the calling thread counts as
// the UI thread.
using System;
using Android.OS;
using MvvmCross.Base;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        private readonly Handler handler = new Handler(Looper.MainLooper);

        public bool IsOnMainThread => Looper.MainLooper.Thread == null || Looper.MyLooper() == Looper.MainLooper;

        public void ExecuteOnMainThread(Action action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
                MvxMainThreadDispatcher.Run(action, maskExceptions);
            else
                handler.Post(() => MvxMainThreadDispatcher.Run(action, maskExceptions));
        }
    }
}
