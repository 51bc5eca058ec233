/*
 * Text view that shows localized strings looked up by key, optionally upper-cased, and re-renders
 * whenever the key or the case flag changes. The key comes from the Key property or the
 * SmartTextView_key layout attribute. onLanguageChange resolves it through LanguageUtils and
 * passes the result to the virtual setText, which subclasses override to transform the text.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Support.V7.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class SmartTextView : AppCompatTextView, ITextWidget
    {
        protected string _key;
        private bool _shouldSwitchToUpperCase;

        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                onLanguageChange();
            }
        }

        public bool ShouldSwitchToUpperCase
        {
            get { return _shouldSwitchToUpperCase; }
            set
            {
                _shouldSwitchToUpperCase = value;
                onLanguageChange();
            }
        }

        public SmartTextView(Context context) : base(context) { }

        /// <summary>
        /// Only this constructor parses attributes. parseAttributes is virtual, so subclass
        /// overrides run here before the subclass constructor bodies.
        /// </summary>
        public SmartTextView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            parseAttributes(context, attrs!);
        }

        public SmartTextView(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context,
            attrs, defStyleAttr)
        {
        }

        public SmartTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        protected virtual void setText(string? text)
        {
            Text = text;
        }

        public void onLanguageChange()
        {
            // With a null or empty key the current text is left unchanged, so plain Text
            // assignments survive a language change.
            if (!string.IsNullOrEmpty(Key))
            {
                var text = LanguageUtils.LocalizedString(Key);
                if (ShouldSwitchToUpperCase)
                {
                    text = TextUtils.toSmartUpper(text);
                }

                setText(text);
            }
        }

        protected virtual void parseAttributes(Context context, IAttributeSet attrs)
        {
            var attributeArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartTextView, 0, 0);

            try
            {
                var key = attributeArray.GetString(Resource.Styleable.SmartTextView_key);
                // An empty key attribute is ignored. Assigning through Key renders the localized
                // text immediately.
                if (!string.IsNullOrEmpty(key))
                {
                    Key = key!;
                }
            }
            finally
            {
                attributeArray.Recycle();
            }
        }
    }
}
