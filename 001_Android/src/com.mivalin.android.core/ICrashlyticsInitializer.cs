/*
 * Initializes Crashlytics from an Android Context.
 */
using Android.Content;

namespace com.mivalin.android.core
{
    public interface ICrashlyticsInitializer
    {
        void initialize(Context context);
    }
}
