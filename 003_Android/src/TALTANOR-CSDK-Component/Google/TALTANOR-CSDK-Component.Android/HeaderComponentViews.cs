/*
 * Defines four ConstraintLayout subclasses that each inflate their own header layout into
 * themselves and cache the child views they expose. Only the Context-only constructor inflates and
 * looks up children. The attribute-set and JNI-handle constructors just call the base, so
 * instances made through them keep null child fields. The total-items view also mirrors its cart
 * icon when the localized direction flag does not parse as true.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Support.Constraints;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using static Android.Support.V7.App.AppCompatActivity;
using static com.mivalin.android.core.sdk.FontsManager;

namespace com.mivalin.android.core.sdk
{
    public class TotalItemsHeaderComponentView : ConstraintLayout
    {
        /// <summary>
        /// Set only by the Context constructor, and null after any other constructor.
        /// </summary>
        public SmartScalableTextView counterTextView;
        private ImageView cartImageView;
        private ConstraintLayout container;

        public TotalItemsHeaderComponentView(Context context) : base(context)
        {
            // With attachToRoot true, Inflate adds the layout's views under this view and returns
            // the root passed in, so container refers to this view itself.
            container = LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_component_total_items_layout, this, true) as ConstraintLayout;
            cartImageView = FindViewById<ImageView>(Resource.Id.headerTotalItemsCartImageView);
            counterTextView = FindViewById<SmartScalableTextView>(Resource.Id.headerTotalItemsTextView);
        }

        /// <summary>
        /// Used when the view comes from XML. No layout is inflated, so cartImageView and
        /// counterTextView stay null.
        /// </summary>
        public TotalItemsHeaderComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public TotalItemsHeaderComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java object. It does no setup of its
        /// own.
        /// </summary>
        protected TotalItemsHeaderComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // TryParse leaves isLTR false when the localized value is missing or is not "true" or
            // "false" in any casing, so, for example, "True" keeps the icon unmirrored while an
            // empty string mirrors it.
            bool.TryParse(LanguageUtils.LocalizedString("isLtr"), out bool isLTR);

            if(!isLTR)
            {
                // A ScaleX of -1 flips the image horizontally about its pivot. Nothing in this
                // class sets it back to 1.
                cartImageView.ScaleX = -1;
            }
        }
    }

    public class ShoppingBagsHeaderComponentView : ConstraintLayout
    {
        private ConstraintLayout container;
        public SmartScalableTextView bagsCounterTextView;

        /// <summary>
        /// Inflates the shopping-bags layout and keeps only the bag counter, which callers fill in
        /// directly.
        /// </summary>
        public ShoppingBagsHeaderComponentView(Context context) : base(context)
        {
            container = LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_component_shopping_bags_layout, this, true) as ConstraintLayout;
            bagsCounterTextView = FindViewById<SmartScalableTextView>(Resource.Id.headerTotalBagsTextView);
        }

        public ShoppingBagsHeaderComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public ShoppingBagsHeaderComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        protected ShoppingBagsHeaderComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
    }

    public class TextOnlyHeaderComponentView : ConstraintLayout
    {
        private ConstraintLayout container;
        public SmartScalableTextView textView;

        /// <summary>
        /// Inflates the text-only layout and exposes the text view with id headerBackText as
        /// textView.
        /// </summary>
        public TextOnlyHeaderComponentView(Context context) : base(context)
        {
            container = LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_component_text_only_layout, this, true) as ConstraintLayout;
            textView = FindViewById<SmartScalableTextView>(Resource.Id.headerBackText);
        }

        public TextOnlyHeaderComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public TextOnlyHeaderComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        protected TextOnlyHeaderComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
    }

    public class EditCartHeaderComponentView : ConstraintLayout
    {
        private ConstraintLayout container;

        /// <summary>
        /// Inflates the edit-cart layout and caches no child views, so everything inside comes from
        /// the layout resource alone.
        /// </summary>
        public EditCartHeaderComponentView(Context context) : base(context)
        {
            container = LayoutInflater.From(base.Context).Inflate(Resource.Layout.header_component_edit_cart_layout, this, true) as ConstraintLayout;
        }

        public EditCartHeaderComponentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public EditCartHeaderComponentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        protected EditCartHeaderComponentView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
    }
}
