/*
 * Localized text view that substitutes placeholder values into its text before display. Assigning
 * PlaceHolderKey re-runs onLanguageChange, which fetches the localized Key text. That text goes
 * through the overridden setText, where PlaceHolderTextHandler replaces the placeholders using the
 * current keys. Each render therefore uses both Key and PlaceHolderKey, and changing either one
 * re-renders.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using Shared;
using System;
using Exception = System.Exception;

namespace com.mivalin.android.core.sdk
{
    public class SmartPlaceHolderTextView : SmartScalableTextView
    {
        private Typeface regularFont;
        private Typeface boldFont;
        private SpannableString spannable;

        private string[] _placeHolderKey;

        public string[] PlaceHolderKey
        {
            get => _placeHolderKey;
            set
            {
                _placeHolderKey = value;
                onLanguageChange();
            }
        }

        public SmartPlaceHolderTextView(Context context) : base(context)
        {
        }

        public SmartPlaceHolderTextView(Context context, IAttributeSet attrs) : base(context,attrs)
        {
            // A single placeHolderKey attribute becomes a one-element key array. Assigning it
            // after base construction re-renders any text already set from Key, now with
            // placeholders applied.
            var attributeArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartPlaceHolderTextView, 0, 0);

            try
            {
                var placeHolderKey = attributeArray.GetString(Resource.Styleable.SmartPlaceHolderTextView_placeHolderKey);
                if (placeHolderKey != null)
                {
                    PlaceHolderKey = new[] {placeHolderKey};
                }
            }
            finally
            {
                attributeArray.Recycle();
            }
            regularFont = FontsManager.Instance.getTypeFace(context, false);
            boldFont = FontsManager.Instance.getTypeFace(context, true);
        }

        public SmartPlaceHolderTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        /// <summary>
        /// A new PlaceHolderTextHandler is created on each call, so no handler state carries
        /// between renders.
        /// </summary>
        private string replacePlaceHolder(string input)
        {
            var result = new PlaceHolderTextHandler().replacePlaceHolder(input, PlaceHolderKey);
            return result;
        }

        protected override void setText(string? text)
        {
            var result = replacePlaceHolder(text);
            SetText(result, BufferType.Normal);
        }
    }
}
