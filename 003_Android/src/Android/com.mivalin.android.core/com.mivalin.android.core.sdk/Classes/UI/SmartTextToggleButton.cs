/*
 * A two-option switch built as a horizontal RadioGroup that holds two RadioButtons with their
 * indicators removed, off at the start and on at the end. Both public constructors create the
 * buttons first and then assign style properties. Those property setters rebuild the group's
 * bordered rounded background, the buttons' checked-state drawables, their margins and their text
 * colors. Labels are localization keys resolved through LanguageUtils. After any text or size
 * change, setAutoTextSize shrinks both labels to one shared size that fits. When the view has no
 * width yet, it waits for the next global layout pass. Checked maps the on/off state to which
 * button is selected.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Util;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Text;
using Java.Lang;
using System.Collections.Generic;
using System.Text;

using Shared;

namespace com.mivalin.android.core.sdk
{
    public class SmartTextToggleButton : RadioGroup, ViewTreeObserver.IOnGlobalLayoutListener, ITextWidget
    {
        RadioButton buttonOn;
        RadioButton buttonOff;

        /// <summary>
        /// This runtime-handle constructor does not call initToggle, so both buttons stay null.
        /// That is why most setters guard against null buttons.
        /// </summary>
        protected SmartTextToggleButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public SmartTextToggleButton(Context context) : base(context)
        {
            initToggle();
            // initToggle must run before these setters so they find the buttons to style;
            // assigning first would store values without applying them to the buttons.
            ToggleTextColor = new Color(ContextCompat.GetColor(Context, Resource.Color.toggleTextColor));
            ToggleCheckedTextColor = new Color(ContextCompat.GetColor(Context, Resource.Color.toggleCheckedTextColor));
            BackgroundColor = new Color(ContextCompat.GetColor(Context, Resource.Color.toggleBackgroundColor));
            ToggleCheckedBackgroundColor = new Color(ContextCompat.GetColor(Context, Resource.Color.toggleCheckedBackgroundColor));
            ToggleBorderColor = new Color(ContextCompat.GetColor(Context, Resource.Color.toggleBorderColor));
            ToggleBorderWidth = Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleBorderWidth);
            ToggleRadius = Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleRadius);
            TextSize = Context.Resources.GetDimensionPixelSize(Resource.Dimension.toggleTextSize);
            SaveEnabled = false; //we want to revert to default state   
        }

        public SmartTextToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initToggle();
            // Each attribute falls back to the same color or dimension resource the context-only
            // constructor uses.
            TypedArray mToggle = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartTextToggleButton, 0, 0);
            try
            {
                // These values are localization keys, not display text; the setters resolve them
                // and then trigger auto-sizing.
                TextOn = mToggle.GetString(Resource.Styleable.SmartTextToggleButton_textOn);
                TextOff = mToggle.GetString(Resource.Styleable.SmartTextToggleButton_textOff);

                ToggleTextColor = mToggle.GetColor(Resource.Styleable.SmartTextToggleButton_textColor, ContextCompat.GetColor(Context, Resource.Color.toggleTextColor));
                ToggleCheckedTextColor = mToggle.GetColor(Resource.Styleable.SmartTextToggleButton_textColorChecked, ContextCompat.GetColor(Context, Resource.Color.toggleCheckedTextColor));
                BackgroundColor = mToggle.GetColor(Resource.Styleable.SmartTextToggleButton_backgroundColor, ContextCompat.GetColor(Context, Resource.Color.toggleBackgroundColor));
                ToggleCheckedBackgroundColor = mToggle.GetColor(Resource.Styleable.SmartTextToggleButton_toggleCheckedBackgroundColor, ContextCompat.GetColor(Context, Resource.Color.toggleCheckedBackgroundColor));
                ToggleBorderColor = mToggle.GetColor(Resource.Styleable.SmartTextToggleButton_borderColor, ContextCompat.GetColor(Context, Resource.Color.toggleBorderColor));
                ToggleBorderWidth = mToggle.GetDimension(Resource.Styleable.SmartTextToggleButton_borderWidth, Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleBorderWidth));
                ToggleRadius = mToggle.GetDimension(Resource.Styleable.SmartTextToggleButton_radius, Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleRadius));
                // The fractional pixel dimension is truncated to int before it becomes the base
                // text size.
                TextSize = (int)mToggle.GetDimension(Resource.Styleable.SmartTextToggleButton_textSize, Context.Resources.GetDimensionPixelSize(Resource.Dimension.toggleTextSize));
            }
            catch
            { }
            // If a read throws, the empty catch skips the remaining assignments, and those fields
            // keep their zero defaults. Recycle still runs afterwards.
            mToggle.Recycle();

            SaveEnabled = false; //we want to revert to default state   
        }

        void initToggle()
        {
            //Create radio buttons
            Orientation = Android.Widget.Orientation.Horizontal;
            // Fixed resource ids let Checked and Check() tell the two buttons apart.
            buttonOn = createRadioButton();
            buttonOn.Id = Resource.Id.buttonOn;
            buttonOff = createRadioButton();
            buttonOff.Id = Resource.Id.buttonOff;

            FontsManager.Instance.overrideFonts(new List<View>() { buttonOn, buttonOff }, false);

            //Add radio buttons
            AddView(buttonOff);
            // Adding off before on places off at the start edge; the margin logic in
            // ToggleBorderWidth relies on this order.
            AddView(buttonOn);
        }

        string _textOn;
        public string TextOn
        {
            get { return _textOn; }
            set
            {
                _textOn = value;
                if (buttonOn == null) return;
                // The stored key is resolved to the displayed text, then sizing is recomputed
                // because label width changed.
                setTextForKey(buttonOn, value);
                setAutoTextSize();
            }
        }
        string _textOff;
        public string TextOff
        {
            get { return _textOff; }
            set
            {
                _textOff = value;
                if (buttonOff == null) return;
                setTextForKey(buttonOff, value);
                setAutoTextSize();
            }
        }
        Color _toggleTextColor;
        public Color ToggleTextColor
        {
            get { return _toggleTextColor; }
            set
            {
                _toggleTextColor = value;
                // Both text colors feed one ColorStateList, so changing either rebuilds it for
                // both buttons.
                setTextColor();
            }
        }
        Color _toggleCheckedTextColor;
        public Color ToggleCheckedTextColor
        {
            get { return _toggleCheckedTextColor; }
            set
            {
                _toggleCheckedTextColor = value;
                setTextColor();
            }
        }
        Color _backgroundColor;
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                // setBackground reads all four style fields. A setter that runs before the others
                // draws with their zero defaults, and each later setter redraws.
                setBackground();
            }
        }
        Color _toggleCheckedBackgroundColor;
        public Color ToggleCheckedBackgroundColor
        {
            get { return _toggleCheckedBackgroundColor; }
            set
            {
                _toggleCheckedBackgroundColor = value;
                // Only the buttons' checked-state drawable uses this color, so the group
                // background is not rebuilt.
                refreshButtonsBackground();
            }
        }
        Color _toggleBorderColor;
        public Color ToggleBorderColor
        {
            get { return _toggleBorderColor; }
            set
            {
                _toggleBorderColor = value;
                setBackground();
                refreshButtonsBackground();
            }
        }
        float _toggleBorderWidth;
        public float ToggleBorderWidth
        {
            get { return _toggleBorderWidth; }
            set
            {
                _toggleBorderWidth = value;
                //add margin to inner buttons
                if (buttonOn == null || buttonOff == null) return;
                // Margins equal to the border width keep the buttons inside the group's stroke.
                // The edge the two buttons share gets none. Example: width 3.7 truncates to 3, so
                // off gets top/bottom/start 3 and end 0, and on gets top/bottom/end 3 and start 0.
                RadioGroup.LayoutParams param = buttonOff.LayoutParameters as RadioGroup.LayoutParams;
                param.TopMargin = (int)value;
                param.BottomMargin = (int)value;
                param.MarginStart = (int)value;
                param.MarginEnd = 0;
                buttonOff.LayoutParameters = param;
                param = buttonOn.LayoutParameters as RadioGroup.LayoutParams;
                param.TopMargin = (int)value;
                param.BottomMargin = (int)value;
                param.MarginStart = 0;
                param.MarginEnd = (int)value;
                buttonOn.LayoutParameters = param;
            }
        }
        float _toggleRadius;
        public float ToggleRadius
        {
            get { return _toggleRadius; }
            set
            {
                _toggleRadius = value;
                setBackground();
                refreshButtonsBackground();
            }
        }
        float _textSize;
        public float TextSize
        {
            get { return _textSize; }
            set
            {
                _textSize = value;
                // This becomes the starting size that calculateTextSize may only shrink from, so
                // it acts as the upper bound.
                buttonOn?.SetTextSize(ComplexUnitType.Px, value);
                buttonOff?.SetTextSize(ComplexUnitType.Px, value);
                setAutoTextSize();
            }
        }
        public bool Checked
        {
            // True only when the on button is selected; no selection or off selected both read
            // false.
            get { return CheckedRadioButtonId == buttonOn.Id; }
            set
            {
                if (buttonOn == null || buttonOff == null) return;
                // The selection is cleared before the chosen button is checked. A check-change
                // listener therefore sees the cleared state first.
                ClearCheck();
                Check(value ? buttonOn.Id : buttonOff.Id);
            }
        }
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                // A ViewGroup's enabled flag does not reach its children, so it is copied to both
                // buttons by hand.
                buttonOn.Enabled = value;
                buttonOff.Enabled = value;
            }
        }
        public override bool Clickable
        {
            get { return base.Clickable; }
            set
            {
                base.Clickable = value;
                buttonOn.Clickable = value;
                buttonOff.Clickable = value;
            }
        }

        #region private methods
        private void refreshButtonsBackground()
        {
            // Each button gets its own newly created drawable rather than sharing one instance.
            if (buttonOn != null) buttonOn.Background = createToggleBackground();
            if (buttonOff != null) buttonOff.Background = createToggleBackground();
        }
        private void setBackground()
        {
            // Radius and border width are truncated to whole pixels.
            Background = createGradientDrawable(_backgroundColor, (int)_toggleRadius, (int)_toggleBorderWidth, _toggleBorderColor);
        }
        private void setAutoTextSize()
        {
            if (buttonOn == null || buttonOff == null) return;

            // Sizing needs both labels and a positive base size; otherwise the sizes set by
            // TextSize stay as they are.
            if (!string.IsNullOrEmpty(buttonOn.Text) && !string.IsNullOrEmpty(buttonOff.Text) && TextSize > 0)
            {
                // Removing first keeps at most one pending layout registration even when several
                // setters call this in a row.
                ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                if (Width == 0)
                {
                    //view not measured yet, we need to check size values, fire when layout is done
                    ViewTreeObserver.AddOnGlobalLayoutListener(this);
                    return;
                }
                // Example: Width 200 and border 4 give (200-4)/2 = 98 per button, and Height 50
                // gives 50-8 = 42.
                var viewWidth = (Width - ToggleBorderWidth) / 2; // we need width of a single button
                var viewHeight = Height - ToggleBorderWidth * 2; //Buttons have vertical margin
                // The smaller fitting size is applied to both buttons so the two labels always
                // match in size.
                float finalTextSize = System.Math.Min(calculateTextSize(buttonOn, viewWidth, viewHeight), calculateTextSize(buttonOff, viewWidth, viewHeight));
                buttonOn.SetTextSize(ComplexUnitType.Px, finalTextSize);
                buttonOff.SetTextSize(ComplexUnitType.Px, finalTextSize);
            }
        }

        /// <summary>
        /// Starts from the view's current text size and shrinks it by 5% per step until the text is
        /// narrower and shorter than the available space. Available space is the view size
        /// converted by PixelToDpiConverter, minus 16 horizontally and 8 vertically. The view
        /// itself is not changed.
        /// </summary>
        public float calculateTextSize(TextView textView, float viewWidth, float viewHeight)
        {
            // We need to leave some room to make SmartTextView's text appear identical to simple textView.
            var toggleTextViewLeftMarginInDp = 8; // SmartTextView left margins, in DP
            var toggleTextViewVerticalMarginInDp = 4; // SmartTextView top and bottom margins, in DP

            var initialScaledTextSize = textView.TextSize;
            var minimalScaledTextSize = initialScaledTextSize * 0.3;
            var availableWidthInDp = PixelToDpiConverter.Convert(viewWidth) - (toggleTextViewLeftMarginInDp * 2);
            var availableHeightInDp = PixelToDpiConverter.Convert(viewHeight) - (toggleTextViewVerticalMarginInDp * 2);
            var textWidth = SmartTextUtils.CalculateTextViewWidth(textView.Text, initialScaledTextSize, textView.Paint);
            var textHeight = calculateTextHeight(textView, initialScaledTextSize);
            // With >=, text that exactly fills the space still shrinks one more step.
            while (textWidth.CompareTo(availableWidthInDp) >= 0 || textHeight.CompareTo(availableHeightInDp) >= 0)
            {
                initialScaledTextSize *= 0.95f;

                // The check runs after shrinking, so the returned size can fall just below the
                // floor. Example: 0.95^23 is about 0.307 and 0.95^24 about 0.292, so the loop runs
                // at most 24 steps. The smallest result is about 29.2% of the start size, e.g. 40
                // → about 11.7.
                if (initialScaledTextSize < minimalScaledTextSize) break;

                textWidth = SmartTextUtils.CalculateTextViewWidth(textView.Text, initialScaledTextSize, textView.Paint);
                textHeight = calculateTextHeight(textView, initialScaledTextSize);

            }
            return initialScaledTextSize;
        }

        // calculateTextSize function requires calculating textHeight for a givven textSize before drawing.
        // The most reliable way to do so is to call TextPaint.GetTextBounds( ... ), but we cannot use it here, 
        // as it expects the textSize is set. So, we get the height estimated from fontAscent and fontDescent values.
        // Assume that every character is using the full height possible, which is always the case for sizeable texts.
        private float calculateTextHeight(TextView tv, float textSize)
        {
            var paint = tv.Paint;
            float originalSize = paint.TextSize;
            paint.TextSize = textSize;
            Paint.FontMetrics fontMetrics = paint.GetFontMetrics();
            float height = fontMetrics.Descent - fontMetrics.Ascent;
            // The TextView's own paint was borrowed, so its size is restored to leave the view's
            // rendering unchanged.
            paint.TextSize = originalSize;
            return height;
        }

        /// <summary>
        /// Builds a rounded rectangle with a solid fill and a stroke of the given width and color.
        /// </summary>
        private GradientDrawable createGradientDrawable(Color color, int radius, int borderWidth, Color borderColor)
        {
            GradientDrawable gradient = new GradientDrawable();
            gradient.SetColor(color);
            gradient.SetCornerRadius(radius);
            gradient.SetStroke(borderWidth, borderColor);
            return gradient;
        }
        private StateListDrawable createToggleBackground()
        {
            StateListDrawable background = new StateListDrawable();
            // The inner buttons use a radius 2 px smaller than the group's, clamped at 0: radius
            // 10 gives 8, and radius 1 gives 0.
            int radius = (int)_toggleRadius - 2;
            radius = radius >= 0 ? radius : 0;
            background.AddState(new[] { Android.Resource.Attribute.StateChecked }, createGradientDrawable(_toggleCheckedBackgroundColor, radius, (int)_toggleBorderWidth, _toggleBorderColor));
            // A StateListDrawable uses the first state set that matches. The empty set matches
            // everything, so it must come after the checked entry, which makes unchecked buttons
            // transparent.
            background.AddState(new int[0], new ColorDrawable(Color.Transparent));
            return background;
        }
        private void setTextColor()
        {
            // Same ordering rule: the checked color is listed first, and the empty state set is
            // the fallback for every other state.
            var states = new[] { new[] { Android.Resource.Attribute.StateChecked }, new int[0] };
            var colors = new int[] { _toggleCheckedTextColor, _toggleTextColor };
            buttonOn?.SetTextColor(new ColorStateList(states, colors));
            buttonOff?.SetTextColor(new ColorStateList(states, colors));
        }
        private RadioButton createRadioButton()
        {
            // Zero width with weight 1 splits the group's width equally between the two buttons.
            var param = new LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            param.Weight = 1;
            var rb = new RadioButton(Context)
            {
                LayoutParameters = param,
                Gravity = GravityFlags.Center
            };
            rb.SetMaxLines(1);
            rb.SetButtonDrawable(new StateListDrawable()); //remove radio button indicator
            return rb;
        }
        #endregion
        //MARK: ViewTreeObserver.IOnGlobalLayoutListener
        public void OnGlobalLayout()
        {
            // The listener is a one-shot: it unregisters itself, then reruns sizing now that a
            // width is known. If the width is still 0, setAutoTextSize registers it again.
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            setAutoTextSize();
        }

        #region MVX implementation
        /// <summary>
        /// Only stores the value; the labels come from the TextOn and TextOff keys instead.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Re-resolves both labels from their stored keys after a language switch.
        /// </summary>
        public void onLanguageChange()
        {
            setTextForKey(buttonOn, TextOn);
            setTextForKey(buttonOff, TextOff);
        }
        void setTextForKey(RadioButton button, string key)
        {
            // The button must be non-null; callers pass buttonOn or buttonOff, which initToggle
            // creates.
            button.Text = LanguageUtils.LocalizedString(key);
        }
        #endregion
    }
}
