/*
 * Extends EditText so its hint comes from a localized string key and its input type passes through
 * a resolved restriction policy. Constructors that receive XML attributes read the key first, then
 * run initialize, which installs a resolved action-mode callback and applies the restriction once.
 * Every later InputType assignment or SetRawInputType call reapplies the policy, and
 * onLanguageChange refreshes the hint after the language switches.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class SmartEditText : EditText, ITextWidget
    {
        /// <summary>
        /// Re-entry guard that is true only while enforceInputTypeRestrictions writes the
        /// restricted value, so nested calls triggered by those writes return at once.
        /// </summary>
        private bool isInEditMode = false;

        #region Constructors

        public SmartEditText(Context context) : base(context)
        {
            initialize();
        }

        public SmartEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            parseAttributes(context, attrs);
            initialize();
        }

        public SmartEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            parseAttributes(context, attrs);
            initialize();
        }

        public SmartEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            parseAttributes(context, attrs);
            initialize();
        }

        /// <summary>
        /// The runtime wrapper constructor has no attributes to parse, so only initialize runs.
        /// </summary>
        protected SmartEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            initialize();
        }

        #endregion Constructors

        private void initialize()
        {
            setupActionModeCallback();
        }

        private void setupActionModeCallback()
        {
            var callback = SmartResolver.GetInstance<ISmartActionModeCallback>();
            // The cast requires the resolved implementation to also be an ActionMode.ICallback, as
            // SmartActionModeCallback is.
            CustomSelectionActionModeCallback = (ActionMode.ICallback)callback;
            if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.M))
            {
                CustomInsertionActionModeCallback = (ActionMode.ICallback)callback;
            }
            enforceInputTypeRestrictions();
        }


#pragma warning disable XA0101 // Stuff brought from other parent version or interface, not obsolete, ignore.
        public override InputTypes InputType
#pragma warning restore XA0101 // Stuff brought from other parent version or interface, not obsolete, ignore.
        {
            get => base.InputType;
            set
            {
                base.InputType = value;
                enforceInputTypeRestrictions();
            }
        }

        public override void SetRawInputType([GeneratedEnum] InputTypes type)
        {
            base.SetRawInputType(type);
            enforceInputTypeRestrictions();
        }

        private void enforceInputTypeRestrictions()
        {
            if (isInEditMode)
            {
                return;
            }

            InputTypes restrictedInputType = SmartResolver.GetInstance<ISmartEdittextInputType>().getRestrictedInputType(InputType);
            // Both the input type and the raw input type are set to the restricted value. The flag
            // is cleared afterwards so the next external change is enforced again.
            isInEditMode = true;
            base.InputType = restrictedInputType;
            base.SetRawInputType(restrictedInputType);
            isInEditMode = false;
        }

        private string _key;
        public string Key {
            get {
                return _key;
            }
            set {
                _key = value;
                setHintFromKey();
            }
        }

        public void onLanguageChange()
        {
            setHintFromKey();
        }

        /// <summary>
        /// A null or empty key leaves the current hint untouched.
        /// </summary>
        private void setHintFromKey()
        {
            if (!string.IsNullOrEmpty(Key))
            {
                Hint = LanguageUtils.LocalizedString(Key);
            }
        }

        protected virtual void parseAttributes(Context context, IAttributeSet attrs)
        {
            // Reads the custom key attribute declared for SmartEditText. This runs before
            // initialize, so the hint is set before the callbacks are installed.
            var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartEditText, 0, 0);

            try
            {
                string text = attributes.GetString(Resource.Styleable.SmartEditText_key);
                if (!string.IsNullOrEmpty(text))
				{
					Key = text;
				}
            } 
            finally {
                // Recycled in finally so the typed array is released even if reading the attribute
                // throws.
                attributes.Recycle();
            }
        }
    }
}
