/*
 * Starts the splash screen activity from whichever activity the registered ITopActivity reports as
 * currently on top.
 */
using Android.Content;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class ReleaseOrder : ReleaseOrderBase
    {
        protected override void navigate()
        {
            var topActivity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            var intent = new Intent(topActivity, typeof(SplashScreenView));
            topActivity.StartActivity(intent);
        }
    }
}
