/*
 * Loads the image with the given name into an ImageView.
 */
using Android.Widget;

namespace com.mivalin.android.core
{
    public interface IImageExtension
    {
        void GetImage(string imageName, ImageView imageView);
    }
}
