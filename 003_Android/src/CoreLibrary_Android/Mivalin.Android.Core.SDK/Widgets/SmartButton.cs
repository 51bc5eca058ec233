/*
 * Button-styled text view that fills in centered gravity and minimum size defaults wherever the
 * layout attributes leave them unset. During inflation the SmartTextView two-argument constructor
 * reaches this parseAttributes override. It first applies the base key handling and then checks
 * gravity, minHeight and minWidth one by one. The code-only constructor just centers the text.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace com.mivalin.android.core.sdk
{
    public class SmartButton : SmartTextView
    {
        /// <summary>
        /// Fallback minimum sizes, passed through DpiToPixelConverter before being applied.
        /// </summary>
        private const int minHeight = 48;
        private const int minWidth = 88;

        public SmartButton(Context context) : base(context)
        {
            Gravity = GravityFlags.Center;
        }

        public SmartButton(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public SmartButton(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context,
            attrs, defStyleAttr)
        {
        }

        protected SmartButton(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        /// <summary>
        /// Runs from the base constructor, so it executes before any constructor body of this
        /// class.
        /// </summary>
        protected override void parseAttributes(Context context, IAttributeSet attrs)
        {
            base.parseAttributes(context, attrs);
            var gravityAttribute = context.ObtainStyledAttributes(attrs, new[] { Android.Resource.Attribute.Gravity });
            var minHeightAttribute =
                context.ObtainStyledAttributes(attrs, new[] { Android.Resource.Attribute.MinHeight });
            var minWidthAttribute =
                context.ObtainStyledAttributes(attrs, new[] { Android.Resource.Attribute.MinWidth });

            try
            {
                // A value of 0 means gravity was absent or explicitly zero, and either way the
                // text is centered.
                if (gravityAttribute.GetInt(0, 0) == 0)
                {
                    Gravity = GravityFlags.Center;
                }

                // A zero dimension, whether unset or written as 0, gets the default, for example
                // SetMinHeight(DpiToPixelConverter.Convert(48)).
                if (minHeightAttribute.GetDimension(0, 0) == 0f)
                {
                    SetMinHeight(DpiToPixelConverter.Convert(minHeight));
                }

                if (minWidthAttribute.GetDimension(0, 0) == 0f)
                {
                    SetMinWidth(DpiToPixelConverter.Convert(minWidth));
                }
            }
            finally
            {
                // Recycling in finally releases all three TypedArrays even if a read throws.
                gravityAttribute.Recycle();
                minHeightAttribute.Recycle();
                minWidthAttribute.Recycle();
            }
        }
    }
}
