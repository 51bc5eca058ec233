/*
 * Base for the small badge labels. The string constructor builds the whole look in code; the two
 * attribute constructors serve layout inflation and add no styling.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Android.Support.V4.Content;
using Android.App;

namespace com.mivalin.android.core
{
    public class TagTextView : TextView
    {
        /// <summary>
        /// Built on the application context, so no activity is needed. The bundled OpenSans font is
        /// loaded from assets on each construction, and the text is one centred line at size 10 sp.
        /// </summary>
        public TagTextView(string text) : base(Application.Context)
        {
            SetBackgroundResource(Resource.Drawable.badge_circle_blue);
            var circleColor = new Color(ContextCompat.GetColor(Application.Context, Resource.Color.tagtext));
            SetTextColor(circleColor);
            Text = text;
            TextSize = 10;
            Typeface = Typeface.CreateFromAsset(Context.Assets, "fonts/OpenSans-Regular.ttf");
            TextAlignment = Android.Views.TextAlignment.Center;
            Gravity = Android.Views.GravityFlags.Center;
            SetMaxLines(1);
        }

        public TagTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        { }

        public TagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        { }
    }
}
