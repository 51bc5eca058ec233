/*
 * A CheckBox whose label is looked up through LanguageUtils from a key, and whose check mark is
 * tinted with a color read from XML attributes. The XML constructor reads the color and key, then
 * initialize applies the tint. Setting Key, or calling onLanguageChange, re-runs the lookup into
 * Text.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Widget;

using Shared;

namespace com.mivalin.android.core.sdk
{
    public class SmartCheckBox : CheckBox, ITextWidget
    {
        Color checkBoxColor;
        string _key;
        public SmartCheckBox(Context context) : base(context)
        {
            initialize();
        }

        public SmartCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Reads the optional tint color and key. The color falls back to the mainColor
            // resource when the attribute is absent.
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartCheckBox, 0, 0);
            try
            {
                checkBoxColor = a.GetColor(Resource.Styleable.SmartCheckBox_checkBoxColor, ContextCompat.GetColor(context, Resource.Color.mainColor));
                string key = a.GetString(Resource.Styleable.SmartCheckBox_key);
                // A null or empty key leaves whatever text the base CheckBox got from XML
                // untouched.
                if (!string.IsNullOrEmpty(key)) Key = key;
            }
            finally
            {
                // Recycling in finally returns the TypedArray even if a read throws.
                a.Recycle();
            }
            initialize();
        }

        #region MVX Implementation
        public string Key {
            get { return _key; }
            set {
                _key = value;
                setTextFromKey();
            }
        }
        public void onLanguageChange()
        {
            setTextFromKey();
        }

        #endregion

        void setTextFromKey()
        {
            Text = LanguageUtils.LocalizedString(Key);
        }

        void initialize()
        {
            // ARGB 0 skips tinting. The context-only constructor never assigns checkBoxColor, so
            // that path always returns here.
            if (checkBoxColor.ToArgb() == 0) return;
            // Above Lollipop the platform ButtonTintList is set directly. Otherwise the
            // support-library helper applies the same ColorStateList.
            if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.Lollipop)) ButtonTintList = ColorStateList.ValueOf(checkBoxColor);
            else CompoundButtonCompat.SetButtonTintList(this, ColorStateList.ValueOf(checkBoxColor));
        }
    }
}
