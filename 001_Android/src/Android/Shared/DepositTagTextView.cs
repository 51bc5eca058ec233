/*
 * Tag label whose code-built form shows the localized "totalDeposit" text. The inflation
 * constructors skip TagTextView's styling and take text and look from layout attributes.
 */
using Android.Content;
using Android.Util;
using Shared;

namespace com.mivalin.android.core
{
    public class DepositTagTextView : TagTextView
    {
        public DepositTagTextView() : base(LanguageUtils.LocalizedString("totalDeposit"))
        {
        }

        public DepositTagTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DepositTagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}
