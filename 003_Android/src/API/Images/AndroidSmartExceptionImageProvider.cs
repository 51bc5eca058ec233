/*
 * Extends the shared exception-image contract with a lookup that returns an Android Drawable for a
 * given SmartException.
 */
using Android.Graphics.Drawables;
using Shared;
using Shared.MivaLin.Popups;

namespace com.mivalin.android.core.sdk.API
{
    public interface IAndroidSmartExceptionImageProvider : ISmartExceptionImage
    {
        Drawable getImageByException(SmartException exception);


    }
}
