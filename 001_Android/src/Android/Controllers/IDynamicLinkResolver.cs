/*
 * Parses a dynamic link from an Intent; Setup registers IntentDynamicLinkResolver as its single
 * instance.
 */
using Android.Content;

namespace com.mivalin.android.core
{
    public interface IDynamicLinkResolver
    {
        void parseDynamicLink(Intent intent);
    }
}
