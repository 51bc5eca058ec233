/*
 * An ImageView that can be filled from encoded image bytes: setting RawImage stores the array and
 * decodes it to a bitmap for display, while the getter returns the stored array.
 */
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace com.mivalin.android.core
{
    public class SmartImageView : ImageView
    {
        byte[] _rawImage;

        public SmartImageView(Context context, IAttributeSet attrs)
                : base(context, attrs)
        {
            Initialize();
        }

        public SmartImageView(Context context, IAttributeSet attrs, int defStyle)
                : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {

        }

        public byte[] RawImage
        {
            get { return _rawImage; }
            set
            {
                _rawImage = value;
                // Assigning null stores null but leaves whatever image is already shown in place.
                if (_rawImage == null)
                    return;

                // The whole array is decoded; if the bytes are not a decodable image,
                // DecodeByteArray returns null and the view is cleared.
                var bitmap = BitmapFactory.DecodeByteArray ( _rawImage, 0, _rawImage.Length );
                SetImageBitmap ( bitmap );
            }
        }
    }
}
