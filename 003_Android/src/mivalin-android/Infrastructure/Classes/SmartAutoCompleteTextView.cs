/*
 * Implements an AutoCompleteTextView whose hint is a localized string looked up by a key. The key
 * comes from an XML attribute or is set in code, and onLanguageChange refreshes the hint.
 * Filtering is allowed at any text length and runs as soon as the field gains focus, so
 * suggestions show without typing.
 */
#region

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

#endregion

namespace com.mivalin.android.core.sdk
{
    public class SmartAutoCompleteTextView : AutoCompleteTextView, ITextWidget
    {
        private string _key;

        public SmartAutoCompleteTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // The styled attribute array must be recycled once it has been read, which is why
            // Recycle sits in the finally block.
            var customFonts = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartTextView, 0, 0);
            try
            {
                var key = customFonts.GetString(Resource.Styleable.SmartAutoCompleteTextView_key);
                // A missing or empty attribute leaves Key null and the hint untouched.
                if (!string.IsNullOrEmpty(key))
                    Key = key;
            }
            finally
            {
                customFonts.Recycle();
            }
        }

        public string Key
        {
            get { return _key; }
            set
            {
                // Assigning Key updates the hint straight away.
                _key = value;
                setTextForKey();
            }
        }

        /// <summary>
        /// Returning true bypasses the threshold, so filtering runs for any text, including empty
        /// text.
        /// </summary>
        public override bool EnoughToFilter()
        {
            return true;
        }

        public void onLanguageChange()
        {
            setTextForKey();
        }

        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
            if (gainFocus && Filter != null)
            {
                // Filters the current text with key code 0 so the dropdown can open on focus.
                base.PerformFiltering(base.Text, 0);
            }
        }

        protected virtual void setTextForKey()
        {
            // With a null or empty key, the existing hint is kept.
            if (!string.IsNullOrEmpty(Key))
                Hint = Shared.LanguageUtils.LocalizedString(Key);
        }
    }
}
