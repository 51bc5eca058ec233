/*
 * Badge whose code-built form shows the localized "securityTag" string in TagTextView's style. The
 * constructors taking context and attributes only forward to the base, so the look comes from the
 * layout.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class SecurityTagTextView : TagTextView
    {
        public SecurityTagTextView() : base(LanguageUtils.LocalizedString("securityTag"))
        {
        }

        public SecurityTagTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SecurityTagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}
