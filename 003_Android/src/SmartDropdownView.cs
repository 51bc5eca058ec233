/*
 * Shows a dropdown's selected item in a styled TextView inside the layout given by getLayoutResId.
 * initialize sets the text size and color from defaults, lets XML attributes override them, and
 * finds the TextView in container. setupSelectedItem pushes the size, color, text and gravity into
 * that TextView. Each property setter stores its value and reapplies all of them, and attaching to
 * a window applies them once more.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class SmartDropdownView : SmartDropdownViewBase
    {
        private TextView selectedItemTextView;

        public float _selectedItemTextSize;
        public Color _selectedItemTextColor;
        public ICharSequence _selectedItemText;

        public SmartDropdownView(Context context) : base(context) { }

        public SmartDropdownView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SmartDropdownView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected override void initialize(IAttributeSet attrs = default(IAttributeSet))
        {
            base.initialize(attrs);

            // Set default attributes values
            _selectedItemTextSize = defaultTextSize;
            _selectedItemTextColor = new Color(ContextCompat.GetColor(Context, defaultColor));

            // Load output properties
            if (attrs != null)
            {
                // Reads only the SmartDropdownView styleable, with no default style attribute or
                // style resource, so values written in XML replace the defaults set just above.
                Android.Content.Res.TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartDropdownView, 0, 0);
                try
                {
                    _selectedItemTextSize = a.GetDimension(Resource.Styleable.SmartDropdownView_selectedItemTextSize, _selectedItemTextSize);
                    // The current color, cast to int, is the fallback, so an absent attribute
                    // keeps the default color.
                    _selectedItemTextColor = a.GetColor(Resource.Styleable.SmartDropdownView_selectedItemTextColor, (int)_selectedItemTextColor);
                }
                finally
                {
                    // Recycling in finally returns the TypedArray even when a read throws.
                    a.Recycle();
                }
            }

            // The lookup runs after base.initialize, so container is expected to be ready by then.
            selectedItemTextView = container.FindViewById<TextView>(Resource.Id.selectedItemTextView);

            FontsManager.Instance.overrideFont(selectedItemTextView);
        }

        protected override int getLayoutResId()
        {
            return Resource.Layout.layout_dropdown;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            setupSelectedItem();
        }

        protected override void setupSelectedItem()
        {
            // Pixels are used because GetDimension already returns pixels; treating the value as
            // sp would scale it a second time.
            selectedItemTextView.SetTextSize(Android.Util.ComplexUnitType.Px, selectedItemTextSize);
            selectedItemTextView.SetTextColor(selectedItemTextColor);
            // The Spannable buffer type lets span styling in the text show.
            selectedItemTextView.SetText(selectedItemText, TextView.BufferType.Spannable);

            setSelectedItemGravity(selectedItemTextView);
        }

        #region Properties

        public float selectedItemTextSize
        {
            get { return _selectedItemTextSize; }
            set
            {
                _selectedItemTextSize = value;
                setupSelectedItem();
            }
        }

        public Color selectedItemTextColor
        {
            get { return _selectedItemTextColor; }
            set
            {
                _selectedItemTextColor = value;
                setupSelectedItem();
            }
        }

        public ICharSequence selectedItemText
        {
            get { return _selectedItemText; }
            set
            {
                _selectedItemText = value;
                setupSelectedItem();
            }
        }

        #endregion
    }
}
