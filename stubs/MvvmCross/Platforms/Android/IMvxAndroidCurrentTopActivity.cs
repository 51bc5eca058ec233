// Stands in for MvvmCross.Platforms.Android.IMvxAndroidCurrentTopActivity and its implementation: the Activity
// in front, kept current by MvxActivity's lifecycle.
using Android.App;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    /// <summary>
    /// Only MvxActivity updates this instance; MvvmCross follows every Activity through the
    /// Application's activity lifecycle callbacks.
    /// </summary>
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public static readonly MvxAndroidCurrentTopActivity Instance = new MvxAndroidCurrentTopActivity();

        private readonly object sync = new object();
        private Activity activity;

        public Activity Activity
        {
            get { lock (sync) return activity; }
        }

        public void OnActivityShown(Activity shown)
        {
            lock (sync)
                activity = shown;
        }

        public void OnActivityDestroyed(Activity destroyed)
        {
            lock (sync)
            {
                if (activity == destroyed)
                    activity = null;
            }
        }
    }
}
