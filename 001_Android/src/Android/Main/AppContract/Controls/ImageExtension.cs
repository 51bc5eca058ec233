/*
 * Looks up a drawable by its resource name in the app package and puts it into the given
 * ImageView.
 */
using Android.App;
using Android.Widget;

namespace com.mivalin.android.core {

    public class ImageExtension: IImageExtension {

        public virtual void GetImage(string imageName, ImageView imageView) {
            int resId = Application.Context.Resources.GetIdentifier(imageName, "drawable", Application.Context.PackageName);
            imageView.SetImageResource(resId);
        }
    }
}
