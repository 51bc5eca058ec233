/*
 * Resolves a colour resource id through the application context, so callers need no Context of
 * their own.
 */
using Android.Graphics;
using Android.App;
using Android.Support.V4.Content;

namespace com.mivalin.android.core.sdk.Tools
{
    public class ColorProvider
    {
        public Color provide(int resource)
        {
            return new Color(ContextCompat.GetColor(Application.Context, resource));
        }
    }

}
