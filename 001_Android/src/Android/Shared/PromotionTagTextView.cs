/*
 * Badge whose code-built form shows the localized "promo" string with TagTextView's styling. The
 * inflation constructors pass context and attributes straight through and get none of that
 * styling.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class PromotionTagTextView : TagTextView
    {
        public PromotionTagTextView() : base(LanguageUtils.LocalizedString("promo"))
        { }

        public PromotionTagTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        { }

        public PromotionTagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        { }
    }
}
