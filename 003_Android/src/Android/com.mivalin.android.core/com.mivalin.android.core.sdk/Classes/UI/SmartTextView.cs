/*
 * A TextView whose text comes from a localization key and whose layout width is set to the
 * measured width of that text via SmartTextUtils. The Key setter localizes the text and then
 * resizes the view. onLanguageChange only re-measures the current text. setTextViewWidth retries
 * on the UI queue until layout parameters exist.
 */
using Android.Graphics;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text;

using Shared;

namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// TextView that is responsive for the text width.
    /// Note: This TextView CANNOT be used to override other standard TextViews, it should only be used in new layouts.
    /// </summary>
    public class SmartTextView : TextView, ITextWidget
    {
        public SmartTextView(Context context) : base(context)
        {
        }

        public SmartTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TypedArray typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartTextView);
            try
            {
                // The XML key goes through the Key setter, so the text is localized and sized
                // during construction.
                Key = typedArray.GetString(Resource.Styleable.SmartTextView_key);
            }
            finally
            {
                typedArray.Recycle();
            }
        }
        #region MvxAPI
        /// <summary>
        /// Write-only: the key is not kept, so later refreshes work from the current Text.
        /// </summary>
        public string Key { set {
                Text = LanguageUtils.LocalizedString(value);
                setTextViewWidth(Text, TextSize, Paint);
            } }
        #endregion

        public void onLanguageChange()
        {
            // Only the width is recomputed from the text already shown; no key lookup happens
            // here.
            setTextViewWidth(Text, TextSize, Paint);
        }

        public void setTextViewWidth(string text, float textSize, TextPaint paint)
        {
            ViewGroup.LayoutParams param = LayoutParameters;
            if (param == null)
            {
                // LayoutParameters stay null until the view is added to a parent. Post re-queues
                // the same call with the captured arguments until they exist.
                Post(() => setTextViewWidth(text, textSize, paint));
                return;
            }
            // The measured width is truncated to whole pixels.
            param.Width = (int)SmartTextUtils.CalculateTextViewWidth(text, textSize, paint);
            LayoutParameters = param;
        }
    }
}
