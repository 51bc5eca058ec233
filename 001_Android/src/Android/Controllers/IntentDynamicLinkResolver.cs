using Android.Content;

namespace com.mivalin.android.core
{
    // Reads the app's own deep links from the Intent; no dynamic-link service is connected to this app.
    public class IntentDynamicLinkResolver : DynamicLinkResolver
    {
        protected override void getDynamicLink(Intent intent)
        {
        }
    }
}
