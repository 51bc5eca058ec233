/*
 * Tag label that shows an age limit with a plus sign appended, using the styling TagTextView
 * builds in code.
 */
using Android.Content;
using Android.Util;

namespace com.mivalin.android.core
{
    public class AgeRestrictionTextView : TagTextView
    {
        public AgeRestrictionTextView(string age) : base(age + "+")
        {
        }

        /// <summary>
        /// The parameterless form delegates to the string constructor, so the label reads 18+.
        /// </summary>
        public AgeRestrictionTextView() : this("18")
        {
        }

        public AgeRestrictionTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AgeRestrictionTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}
