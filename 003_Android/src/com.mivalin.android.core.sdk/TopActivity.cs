/*
 * Returns the topmost Android activity, as tracked by the MvvmCross top-activity service resolved
 * through Shared.SmartResolver.
 */
using Android.App;
using MvvmCross.Platforms.Android;

namespace com.mivalin.android.core.sdk
{
    public class TopActivity : ITopActivity
    {
        public Activity getTopActivity()
        {
            return Shared.SmartResolver.GetInstance<IMvxAndroidCurrentTopActivity>().Activity;
        }
    }
}
