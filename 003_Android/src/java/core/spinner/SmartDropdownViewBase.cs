/*
 * Builds a dropdown spinner from two parts: a selected-item view inflated from a layout that
 * subclasses supply, and a ListView plus a full-size overlay that are added to the root view while
 * the list is shown. initialize reads styled attributes and creates the list and the overlay.
 * OnAttachedToWindow re-adds the inflated container at a matching size and wires the click,
 * item-click and global-layout listeners. ShowDropdown sizes and positions the list below this
 * view, or above it when there is more room above and the list does not fit below. A click on the
 * overlay outside the selected item hides the list. The keyboard height, measured in
 * OnGlobalLayout, is subtracted from the space below. Property setters re-apply styling or rebuild
 * the adapter immediately.
 */
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using Java.Lang;
using Android.Views;
using Android.Animation;
using Android.Runtime;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public abstract class SmartDropdownViewBase : RelativeLayout, View.IOnLayoutChangeListener, AdapterView.IOnItemClickListener, ViewTreeObserver.IOnGlobalLayoutListener, View.IOnTouchListener
    {
        /// <summary>
        /// Pixel value from DpiToPixelConverter, used as the text size fallback when the attribute
        /// is absent.
        /// </summary>
        protected int defaultTextSize = DpiToPixelConverter.Convert(13);
        /// <summary>
        /// A color resource id, not a color value; initialize resolves it with
        /// ContextCompat.GetColor before using it as the fallback for most color attributes.
        /// </summary>
        protected int defaultColor = Resource.Color.mainColor;

        protected ViewGroup container;
        protected ImageView arrowImageView;

        /// <summary>
        /// Transparent overlay that fills the root behind the list while it is shown; clicks on it
        /// either toggle the list or hide it.
        /// </summary>
        ViewGroup dropdownListContainer;
        protected ListView dropdownListView;
        protected TextViewArrayAdapter adapter;

        float _arrowImageSize;
        Android.Graphics.Color _arrowImageColor;

        float _dropdownItemTextSize;
        Android.Graphics.Color _dropdownItemTextColor;
        float _dropdownItemHeight;

        Android.Graphics.Color _dividerColor;
        bool _showDivider;

        float _dropdownVerticalOffset;
        Android.Graphics.Color _dropdownBackgroundColor;
        Android.Graphics.Color _dropdownBorderColor;
        bool _showBorder;

        bool _reverseHorizontalDirection;

        Action<int> onItemSelected;
        /// <summary>
        /// Receives isDropdownShowing; returning true cancels the default show/hide toggle.
        /// </summary>
        protected Func<bool, bool> onInterceptDropdownClicked;

        protected List<ICharSequence> _dropdownItems = new List<ICharSequence>();

        /// <summary>
        /// Set by adapterDefaults, then clamped by setupDropdownWidth each time the list is shown;
        /// 0 or MatchParent (-1) is raised to this view's Width.
        /// </summary>
        int dropdownWidth;
        /// <summary>
        /// Stays WrapContent unless setupDropdownHeight finds that the items would overflow, in
        /// which case it holds the available height in pixels.
        /// </summary>
        protected int dropdownHeight = ViewGroup.LayoutParams.WrapContent;
        /// <summary>
        /// Set by recalculateLocation; ShowDropdown also uses it to make the ListView stack from
        /// the bottom, so that an upward list keeps its items against this view.
        /// </summary>
        protected bool isUsingTopDropdown = false;

        public bool isDropdownShowing { get; private set; }

        /// <summary>
        /// Root height minus the bottom of the visible display frame, updated on every global
        /// layout pass.
        /// </summary>
        int keyboardHeight;
        /// <summary>
        /// Last ACTION_UP point on the overlay. The overlay fills the root, so these coordinates
        /// are in the same space as those from getLocationInRoot.
        /// </summary>
        protected Android.Graphics.Point lastTouch;

        public SmartDropdownViewBase(Context context) : base(context)
        {
            initialize();
        }

        public SmartDropdownViewBase(Context context, IAttributeSet attrs) : base(context, attrs, 0)
        {
            initialize(attrs);
        }

        public SmartDropdownViewBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize(attrs);
        }

        /// <summary>
        /// Layout inflated as the selected-item container; its dropdownArrowImageView, if present,
        /// becomes the arrow.
        /// </summary>
        protected abstract int getLayoutResId();

        /// <summary>
        /// When attrs is null, no style field is read, so the fields keep their C# defaults (zero
        /// sizes, zero-valued colors, false flags) rather than the attribute fallbacks below.
        /// </summary>
        protected virtual void initialize(IAttributeSet attrs = null)
        {
            container = (ViewGroup)LayoutInflater.From(Context).Inflate(getLayoutResId(), this, false);
            arrowImageView = container.FindViewById<ImageView>(Resource.Id.dropdownArrowImageView);

            if (attrs != null)
            {
                int defaultColorValue = ContextCompat.GetColor(Context, defaultColor);
                // The TypedArray is recycled in the finally block even if one of the reads throws.
                Android.Content.Res.TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.DropdownView, 0, 0);
                try
                {
                    _arrowImageSize = a.GetDimensionPixelSize(Resource.Styleable.DropdownView_arrowImageSize, DpiToPixelConverter.Convert(20));
                    _arrowImageColor = new Android.Graphics.Color(a.GetColor(Resource.Styleable.DropdownView_arrowImageColor, defaultColorValue));
                    _dropdownItemTextSize = a.GetDimension(Resource.Styleable.DropdownView_dropdownItemTextSize, defaultTextSize);
                    _dropdownItemTextColor = new Android.Graphics.Color(a.GetColor(Resource.Styleable.DropdownView_dropdownItemTextColor, defaultColorValue));
                    _dropdownItemHeight = a.GetDimension(Resource.Styleable.DropdownView_dropdownItemHeight, Resources.GetDimensionPixelSize(Resource.Dimension.MenuSpinnerCellHeight));
                    _dividerColor = new Android.Graphics.Color(a.GetColor(Resource.Styleable.DropdownView_dividerColor, defaultColorValue));
                    _showDivider = a.GetBoolean(Resource.Styleable.DropdownView_showDivider, true);
                    _dropdownVerticalOffset = a.GetDimensionPixelSize(Resource.Styleable.DropdownView_dropdownVerticalOffset, DpiToPixelConverter.Convert(4));
                    _dropdownBackgroundColor = new Android.Graphics.Color(a.GetColor(Resource.Styleable.DropdownView_dropdownBackgroundColor, Android.Graphics.Color.White));
                    _dropdownBorderColor = new Android.Graphics.Color(a.GetColor(Resource.Styleable.DropdownView_dropdownBorderColor, defaultColorValue));
                    _showBorder = a.GetBoolean(Resource.Styleable.DropdownView_showBorder, true);
                    // Defaults to true, so unless the attribute says otherwise the list's right
                    // edge is aligned with this view's right edge.
                    _reverseHorizontalDirection = a.GetBoolean(Resource.Styleable.DropdownView_reverseHorizontalDirection, true);
                }
                finally
                {
                    a.Recycle();
                }
            }

            dropdownListContainer = new RelativeLayout(Context);
            dropdownListView = new ListView(Context);
        }

        #region Lifecycle Methods

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // Removing the container first means a repeated attach adds it again at index 0
            // instead of failing because it already has a parent.
            RemoveView(container);
            setupBackground();
            setupDivider();
            setupArrowImage();
            ViewGroup.LayoutParams layoutParams = container.LayoutParameters;
            // A width or height of 0 or MatchParent (-1) on this view becomes MatchParent on the
            // container; any other value, including WrapContent, is copied unchanged.
            layoutParams.Width = LayoutParameters.Width == 0 || this.LayoutParameters.Width == -1 ? ViewGroup.LayoutParams.MatchParent : LayoutParameters.Width;
            layoutParams.Height = LayoutParameters.Height == 0 || this.LayoutParameters.Height == -1 ? ViewGroup.LayoutParams.MatchParent : LayoutParameters.Height;
            container.LayoutParameters = layoutParams;
            AddView(container, 0);

            container.SetOnClickListener(new OnClickListener(dispatchDropdownClicked));
            dropdownListView.OnItemClickListener = this;

            // The root's global layout callbacks drive the keyboard-height tracking in
            // OnGlobalLayout.
            RootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            container?.SetOnClickListener(null);
            RootView.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);

            if (dropdownListView != null)
            {
                dropdownListView.OnItemClickListener = null;
            }

        }

        #endregion

        #region Dropdown Visibility

        /// <summary>
        /// Does nothing when the list is already shown or when _dropdownItems is empty. Both views
        /// are removed from the root first, so repeated calls never add them twice. Width and
        /// height are computed before recalculateLocation because positioning reads dropdownWidth.
        /// The overlay is added before the list so that the list draws above it.
        /// </summary>
        public void ShowDropdown()
        {
            if (isDropdownShowing || _dropdownItems.Count == 0)
                return;

            isDropdownShowing = true;

            var root = (ViewGroup)RootView;
            root.RemoveView(dropdownListView);
            root.RemoveView(dropdownListContainer);
            setupDropdownWidth();
            setupDropdownHeight();
            recalculateLocation();

            dropdownListView.StackFromBottom = isUsingTopDropdown;

            root.AddView(dropdownListContainer, new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            root.AddView(dropdownListView, new ViewGroup.LayoutParams(dropdownWidth, dropdownHeight));

            // On the first show, the list's Width and Height still come from its previous layout
            // (or are zero), so OnLayoutChange runs recalculateLocation again once the real size
            // is known.
            dropdownListView.AddOnLayoutChangeListener(this);
            dropdownListContainer.AddOnLayoutChangeListener(this);
            dropdownListContainer.SetOnClickListener(new OnClickListener(checkDropdownListContainerTouchLocation));
            dropdownListContainer.SetOnTouchListener(this);

            animateDropdownVisibility(true);
        }

        /// <summary>
        /// Clears isDropdownShowing first; a fade-out completion from an earlier hide checks this
        /// flag, so it will not remove a list that was reopened in the meantime. Returns early when
        /// the overlay has never been added, because its LayoutParameters are only set when it is
        /// added to a parent.
        /// </summary>
        public void HideDropdown(bool animate = true, bool isDetaching = false)
        {
            isDropdownShowing = false;
            if (dropdownListContainer == null || dropdownListContainer.LayoutParameters == null)
            {
                return;
            }

            dropdownListContainer?.RemoveOnLayoutChangeListener(this);
            dropdownListContainer?.SetOnTouchListener(null);
            dropdownListContainer?.SetOnClickListener(null);
            dropdownListView?.RemoveOnLayoutChangeListener(this);

            if (RootView != null)
            {
                var root = (ViewGroup)RootView;
                // When detaching, only the listeners are released and both views are left in the
                // root.
                if (isDetaching)
                    return;
                // The overlay is removed at once, so touches reach the screen during the fade-out;
                // only the list animates.
                if (dropdownListContainer.Parent != null)
                {
                    root?.RemoveView(dropdownListContainer);
                }

                if (!animate)
                {
                    if (dropdownListView.Parent != null)
                    {
                        root?.RemoveView(dropdownListView);
                    }
                    return;
                }

                animateDropdownVisibility(false, () =>
                {
                    if (!isDropdownShowing && RootView != null && dropdownListView != null && dropdownListView.Parent != null)
                    {
                        root?.RemoveView(dropdownListView);
                    }
                });
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Losing window focus closes the list with animation.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);
            if (!hasWindowFocus)
            {
                HideDropdown(true);
            }
        }

        /// <summary>
        /// The selected item and the adapter both copy Gravity when they are set up, so a gravity
        /// change re-applies both.
        /// </summary>
        public override void SetGravity([GeneratedEnum] GravityFlags gravity)
        {
            base.SetGravity(gravity);
            setupSelectedItem();
            adapterDefaults();
        }

        protected abstract void setupSelectedItem();

        /// <summary>
        /// A click on the overlay over the selected item's area (excluding the arrow) goes through
        /// dispatchDropdownClicked, which toggles the open list closed; a click anywhere else hides
        /// the list.
        /// </summary>
        protected virtual void checkDropdownListContainerTouchLocation()
        {
            var rect = getSelectedItemClickableRect();

            if (rect.Contains(lastTouch.X, lastTouch.Y))
            {
                dispatchDropdownClicked();
                return;
            }

            droprownListContainerClicked();
        }

        protected virtual void droprownListContainerClicked()
        {
            HideDropdown(true);
        }

        void dispatchDropdownClicked()
        {
            // A null interceptor counts as false, so the toggle runs.
            if (onInterceptDropdownClicked?.Invoke(isDropdownShowing) ?? false)
            {
                return;
            }
            dropdownClicked();
        }

        protected virtual void dropdownClicked()
        {
            if (isDropdownShowing)
            {
                HideDropdown();
                return;
            }
            ShowDropdown();
        }

        /// <summary>
        /// Sets the on item selected.
        /// </summary>
        /// <param name="onItemSelected">On item selected.</param>
        public void SetOnItemSelected(Action<int> onItemSelected)
        {
            this.onItemSelected = onItemSelected;
        }

        public void SetOnInterceptDropdownClicked(Func<bool, bool> onInterceptDropdownClicked)
        {
            this.onInterceptDropdownClicked = onInterceptDropdownClicked;
        }

        /// <summary>
        /// Hides the list before invoking the selection callback.
        /// </summary>
        protected virtual void itemSelected(int position)
        {
            HideDropdown();
            onItemSelected?.Invoke(position);
        }

        /// <summary>
        /// Returns this view's bounds in root coordinates with the arrow's width plus 6 dp removed.
        /// The cut is on the right when the localized "isLtr" string parses as true, and on the
        /// left otherwise, including when parsing fails. For example, at x=100 with width 300, a 40
        /// px arrow and padding converting to 12 px, LTR gives 100–348 and RTL gives 152–400.
        /// </summary>
        Android.Graphics.Rect getSelectedItemClickableRect()
        {
            var pos = getLocationInRoot();
            bool.TryParse(LanguageUtils.LocalizedString("isLtr"), out bool isLtr);
            var padding = DpiToPixelConverter.Convert(6);
            var arrowImageWidth = arrowImageView.Width + padding;
            var left = isLtr ? pos.X : pos.X + arrowImageWidth;
            var right = isLtr ? pos.X + Width - arrowImageWidth : pos.X + Width;
            var rect = new Android.Graphics.Rect(left, pos.Y, right, pos.Y + Height);
            return rect;
        }

        #endregion

        #region Implementations

        public virtual void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            itemSelected(position);
        }

        /// <summary>
        /// Any change in the bounds of the list or the overlay re-runs positioning. When the
        /// overlay lays out with unchanged bounds, it stops listening; the list keeps its listener
        /// until HideDropdown. recalculateLocation moves the list with SetX/SetY, which change its
        /// translation rather than its layout bounds, so it does not trigger this callback again.
        /// </summary>
        public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            if (v == dropdownListView || v == dropdownListContainer)
            {
                if (left != oldLeft || right != oldRight || top != oldTop || bottom != oldBottom)
                {
                    recalculateLocation();
                }
                else if (v == dropdownListContainer && v != null)
                {
                    v.RemoveOnLayoutChangeListener(this);
                }
            }
        }

        /// <summary>
        /// The height is refreshed only when the keyboard appears while the list is shown: the
        /// previous value is 0 and the new one exceeds 15% of the root height. For example, a 2000
        /// px root with a visible bottom of 1200 gives 800, which is more than 300.
        /// </summary>
        public void OnGlobalLayout()
        {
            Android.Graphics.Rect r = new Android.Graphics.Rect();
            RootView.GetWindowVisibleDisplayFrame(r);
            int heightDiff = RootView.Height - r.Bottom;
            var previousKeyboardHeight = keyboardHeight;
            keyboardHeight = heightDiff;
            if (previousKeyboardHeight == 0 && isKeyboardOpen() && isDropdownShowing)
            {
                refreshDropdownHeight();
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                lastTouch = new Android.Graphics.Point((int)e.GetX(), (int)e.GetY());
            }
            // Returning false lets the overlay's click listener still receive the click after the
            // point has been recorded.
            return false;
        }

        #endregion

        #region DropdownSizing

        /// <summary>
        /// Re-applies the current width and height to the list's existing layout parameters; does
        /// nothing while the list is hidden.
        /// </summary>
        protected void refreshDropdownHeight()
        {
            if (!isDropdownShowing)
                return;
            setupDropdownHeight();
            recalculateLocation();
            ViewGroup.LayoutParams layoutParams = dropdownListView.LayoutParameters;
            layoutParams.Width = dropdownWidth;
            layoutParams.Height = dropdownHeight;
            dropdownListView.LayoutParameters = layoutParams;
        }

        /// <summary>
        /// Uses the adapter's count when an adapter exists, otherwise the item list's count. The
        /// expected height assumes MenuSpinnerCellHeight per row. When the available space is zero
        /// or negative, dropdownHeight keeps its previous value.
        /// </summary>
        void setupDropdownHeight()
        {
            var itemsCount = adapter?.Count ?? _dropdownItems.Count;

            if (itemsCount == 0)
            {
                dropdownHeight = ViewGroup.LayoutParams.WrapContent;
                return;
            }
            // Get height for all items
            var expectedTotalHeight = Context.Resources.GetDimensionPixelSize(Resource.Dimension.MenuSpinnerCellHeight) * itemsCount;

            // Withdraw the location in the window from the root view
            // So we'll be able to calculate how much space we have for the dropdown
            Android.Graphics.Point location = getLocationInRoot();

            // calculate dropdown places
            int dropDownYPos = sugggestBottomDropdownYPosition(location);
            int availableBottomSpace = suggestBottomDropdownHeight(dropDownYPos);
            int availableTopSpace = suggestTopDropdownHeight(location);

            // Switches to the space above when it is larger and the items overflow below. For
            // example, with 48 px cells, 10 items need 480 px; with 300 px below and 700 px above,
            // 480 fits in 700, so the list wraps; with 20 items it needs 960 px, so the height
            // becomes 700.
            if (availableBottomSpace < availableTopSpace && expectedTotalHeight > availableBottomSpace)
            {
                availableBottomSpace = availableTopSpace;
            }

            if (availableBottomSpace > 0)
            {
                if (expectedTotalHeight > availableBottomSpace)
                {
                    // Set the dropdown height according to the amount of space we have 
                    // (taking into consideration vertical offset as extra padding & space taken by the keyboard)
                    dropdownHeight = availableBottomSpace;
                }
                else
                {
                    // We have enough space - set unspecified height so the dropdown view will take the size of it's children.
                    dropdownHeight = ViewGroup.LayoutParams.WrapContent;
                }
            }
        }

        /// <summary>
        /// x starts at this view's left edge. When reversing is on, or when the list's current
        /// width would pass the overlay's right edge, the right edges are aligned: x = left + Width
        /// − dropdownWidth, for example 500 + 200 − 320 = 380. The list opens upward only when
        /// there is more space above and the list's current height does not fit below.
        /// </summary>
        void recalculateLocation()
        {
            Android.Graphics.Point location = getLocationInRoot();
            int xPos = location.X;

            // If the dropdown width is too wide for our space, or if horizontal reverse flag is on
            // Set the x position so the right side of the dropdown view will be aligned with the right side of the selected item view (or as close as we can) 
            if (reverseHorizontalDirection || (xPos + dropdownListView.Width) > dropdownListContainer.Width)
            {
                xPos = (int)(location.X + Width - dropdownWidth);
            }

            int dropDownYPos = sugggestBottomDropdownYPosition(location);
            int availableBottomSpace = suggestBottomDropdownHeight(dropDownYPos);
            int availableTopSpace = suggestTopDropdownHeight(location);
            isUsingTopDropdown = availableBottomSpace < availableTopSpace && availableBottomSpace < dropdownListView.Height;
            if (isUsingTopDropdown)
            {
                dropDownYPos = sugggestTopDropdownYPosition(location);
            }

            dropdownListView.SetX(xPos);
            dropdownListView.SetY(dropDownYPos);
        }

        /// <summary>
        /// Setups the width of the dropdown.
        /// Set minimum as the spinner width (not including the selection item).
        /// Set maximum as the entire window's horizontal space.
        /// </summary>
        void setupDropdownWidth()
        {
            int minimum = Width;
            var spinnerLayoutParams = (MarginLayoutParams)LayoutParameters;
            // The maximum is the parent's width minus this view's start and end margins. Min is
            // applied last, so the maximum wins when the parent is narrower than this view.
            var defaultDropdownWidth = spinnerLayoutParams.MarginStart + spinnerLayoutParams.MarginEnd;
            int maximum = ((View)Parent).Width - (defaultDropdownWidth);
            dropdownWidth = System.Math.Max(minimum, dropdownWidth); // set width to be at least the minimum and thus for 
            dropdownWidth = System.Math.Min(maximum, dropdownWidth); // choose to set it as your wish, or let it to expand to wrap list items
        }

        /// <summary>
        /// Top of a downward list: this view's bottom edge plus the vertical offset.
        /// </summary>
        int sugggestBottomDropdownYPosition(Android.Graphics.Point location)
        {
            var extraSpace = (int)dropdownVerticalOffset;
            return location.Y + Height + extraSpace;
        }

        /// <summary>
        /// Top of an upward list, using the list's current height: for example, y 900, height 400
        /// and offset 10 give 490.
        /// </summary>
        int sugggestTopDropdownYPosition(Android.Graphics.Point location)
        {
            var extraSpace = (int)dropdownVerticalOffset;
            return location.Y - dropdownListView.Height - extraSpace;
        }

        /// <summary>
        /// Space below = root height − y − offset − keyboardHeight; for example, 2000 − 900 − 10 −
        /// 0 = 1090.
        /// </summary>
        int suggestBottomDropdownHeight(int yPos)
        {
            var extraSpace = (int)dropdownVerticalOffset;
            return RootView.Height - yPos - extraSpace - keyboardHeight;
        }

        int suggestTopDropdownHeight(Android.Graphics.Point location)
        {
            var extraSpace = (int)dropdownVerticalOffset;
            // The space above subtracts the offset twice, plus the status bar height.
            return location.Y - (extraSpace * 2) - getStatusBarHeight();
        }

        /// <summary>
        /// Reads the platform's status_bar_height dimension; GetIdentifier returns 0 when it is
        /// missing, and the result stays 0 in that case.
        /// </summary>
        int getStatusBarHeight()
        {
            var result = 0;
            int resourceId = Context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = Context.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        /// <summary>
        /// Converts this view's drawing rect into root coordinates, the space in which the overlay
        /// and the list are positioned.
        /// </summary>
        protected Android.Graphics.Point getLocationInRoot()
        {
            var r = new Android.Graphics.Rect();
            GetDrawingRect(r);
            ((ViewGroup)RootView).OffsetDescendantRectToMyCoords(this, r);
            return new Android.Graphics.Point(r.Left, r.Top);
        }

        protected bool isKeyboardOpen()
        {
            int activityHeight = RootView.Height;
            return keyboardHeight > activityHeight * 0.15;
        }

        #endregion

        /// <summary>
        /// Only Start and End also set TextAlignment; any other gravity leaves the existing
        /// alignment unchanged.
        /// </summary>
        protected void setSelectedItemGravity(TextView textView)
        {
            var gravity = Gravity;
            textView.Gravity = gravity;
            if (gravity == GravityFlags.Start)
            {
                textView.TextAlignment = TextAlignment.ViewStart;
                return;
            }
            if (gravity == GravityFlags.End)
            {
                textView.TextAlignment = TextAlignment.ViewEnd;
            }
        }

        void setupDivider()
        {
            if (dropdownListView == null)
                return;

            dropdownListView.Divider = new Android.Graphics.Drawables.ColorDrawable(dividerColor);
            // The divider is 1 px when shown and 0 px when hidden.
            dropdownListView.DividerHeight = showDivider ? 1 : 0;
        }

        /// <summary>
        /// The list and the container each receive their own drawable instance, created from the
        /// same tinted and stroked state; the stroke is 0.8 dp in the border color.
        /// </summary>
        protected virtual void setupBackground()
        {
            var dr = ContextCompat.GetDrawable(Context, Resource.Drawable.spinnerStyleDrawable) as GradientDrawable;
            dr.SetColor(dropdownBackgroundColor);
            dr.SetStroke(DpiToPixelConverter.Convert(0.8f), _dropdownBorderColor);

            if (dropdownListView != null)
            {
                dropdownListView.Background = dr.GetConstantState().NewDrawable();
            }

            if (container != null)
            {
                container.Background = dr.GetConstantState().NewDrawable();
            }
        }

        void setupArrowImage()
        {
            if (arrowImageView == null)
                return;

            ViewGroup.LayoutParams layoutParams = arrowImageView.LayoutParameters;
            if (layoutParams.Width != arrowImageSize || layoutParams.Height != arrowImageSize)
            {
                layoutParams.Width = (int)arrowImageSize;
                layoutParams.Height = (int)arrowImageSize;
            }

            // SrcAtop tints only the icon's opaque pixels with arrowImageColor.
            arrowImageView.SetColorFilter(arrowImageColor, Android.Graphics.PorterDuff.Mode.SrcAtop);
        }

        #region ListViewProperties

        /// <summary>
        /// Height and location are computed before the new adapter is created, so they read the
        /// previous adapter's count, or _dropdownItems when there is none. The new adapter wraps
        /// _dropdownItems directly.
        /// </summary>
        protected virtual void setupAdapter()
        {
            setupDropdownHeight();
            recalculateLocation();
            adapter = new TextViewArrayAdapter(Context, Resource.Layout.dropdown_text_row, _dropdownItems);
            dropdownListView.Adapter = adapter;
            adapterDefaults();
        }

        /// <summary>
        /// An explicit width on this view is used as is, with 0 or −1 becoming MatchParent.
        /// WrapContent measures the items instead: content + 2 × cell padding + 22 dp. For example,
        /// 150 px content, 16 px padding and 22 dp at 44 px give 226 px.
        /// </summary>
        protected void adapterDefaults()
        {
            if (adapter == null)
                return;
            if (LayoutParameters.Width != ViewGroup.LayoutParams.WrapContent)
                dropdownWidth = LayoutParameters.Width == 0 || this.LayoutParameters.Width == -1 ? ViewGroup.LayoutParams.MatchParent : LayoutParameters.Width;
            else
            {
                int trueDropdownWidth = Resources.GetDimensionPixelSize(Resource.Dimension.MenuSpinnerCellPadding);
                int contentWidth = (int)adapter.measureItemsWidth(dropdownItemTextSize);
                dropdownWidth = contentWidth + trueDropdownWidth * 2 + DpiToPixelConverter.Convert(22);
            }

            adapter.textGravity = Gravity;
            adapter.rowHeight = (int)_dropdownItemHeight;
            adapter.itemTextSize = dropdownItemTextSize;
            adapter.itemTextColor = dropdownItemTextColor;
        }

        void animateDropdownVisibility(bool visible, System.Action completion = null)
        {
            // The starting alpha is set immediately; the 200 ms fade is posted so it runs on a
            // later pass of the UI thread.
            dropdownListView.Alpha = visible ? 0 : 1;
            Post(() =>
            {
                dropdownListView.Animate()
                    .SetDuration(200)
                    .Alpha(visible ? 1 : 0)
                    .SetListener(new AnimatorListener((animator) =>
                    {
                        completion?.Invoke();
                    }));
            });
        }

        /// <summary>
        /// Update the list item data when the data set has changed.
        /// </summary>
        public void NotifyDataSetChanged()
        {
            adapter?.NotifyDataSetChanged();
        }

        #endregion

        #region ViewProperties

        /// <summary>
        /// The list of items that will be displayed for selection.
        /// </summary>
        public List<ICharSequence> dropdownItems
        {
            get { return this._dropdownItems; }
            set
            {
                // A null value becomes an empty list, and ShowDropdown refuses to open while the
                // list is empty.
                if (value == null)
                {
                    value = new List<ICharSequence>();
                }
                this._dropdownItems = value;
                setupAdapter();
            }
        }

        /// <summary>
        /// The list of items that will be displayed for selection, as strings.
        /// </summary>
        /// <value>The dropdown items string.</value>
        public List<string> dropdownItemsStr
        {
            // Builds a new string list on every read, so editing the returned list does not change
            // the items.
            get { return new List<string>(CharSequence.ArrayToStringArray(dropdownItems.ToArray())); }
            set
            {
                dropdownItems = new List<ICharSequence>(CharSequence.ArrayFromStringArray(value.ToArray()));
                setupAdapter();
            }
        }

        /// <summary>
        /// The size of the arrow drop icon.
        /// </summary>

        public float arrowImageSize
        {
            get { return _arrowImageSize; }
            set
            {
                _arrowImageSize = value;
                setupArrowImage();
            }
        }


        /// <summary>
        /// The color of the arrow drop icon.
        /// </summary>
        public Android.Graphics.Color arrowImageColor
        {
            get { return _arrowImageColor; }
            set
            {
                _arrowImageColor = value;
                setupArrowImage();
            }
        }

        /// <summary>
        /// The size of the text inside the dropdown view.
        /// </summary>
        public float dropdownItemTextSize
        {
            get { return _dropdownItemTextSize; }
            // Rebuilds the whole adapter, which also recomputes the height, location and
            // wrap-content width.
            set
            {
                _dropdownItemTextSize = value;
                setupAdapter();
            }
        }

        /// <summary>
        /// The color of the text inside the dropdown view.
        /// </summary>

        public Android.Graphics.Color dropdownItemTextColor
        {
            get { return _dropdownItemTextColor; }
            set
            {
                _dropdownItemTextColor = value;
                setupAdapter();
            }
        }

        /// <summary>
        /// The height of each one of the items in the dropdown view.
        /// </summary>
        public float dropdownItemHeight
        {
            get { return _dropdownItemHeight; }
            set
            {
                _dropdownItemHeight = value;
                setupAdapter();
            }
        }

        /// <summary>
        /// The color of the divider between the items in the dropdown view.
        /// </summary>

        public Android.Graphics.Color dividerColor
        {
            get { return _dividerColor; }
            set
            {
                // Reapplies the divider drawable immediately.
                _dividerColor = value;
                setupDivider();
            }
        }

        /// <summary>
        /// Flag if to show divider between the items in the dropdown view.
        /// </summary>

        public bool showDivider
        {
            get { return _showDivider; }
            set
            {
                _showDivider = value;
                setupDivider();
            }
        }


        /// <summary>
        /// Extra space between the select item view and the dropdown view.
        /// </summary>

        public float dropdownVerticalOffset
        {
            get { return _dropdownVerticalOffset; }
            set
            {
                // Only stored; it takes effect the next time a height or position is computed.
                _dropdownVerticalOffset = value;
            }
        }

        /// <summary>
        /// The background color of the dropdown view.
        /// </summary>
        public Android.Graphics.Color dropdownBackgroundColor
        {
            get { return _dropdownBackgroundColor; }
            set
            {
                _dropdownBackgroundColor = value;
                // Rebuilds the backgrounds of both the list and the container.
                setupBackground();
            }
        }

        /// <summary>
        /// The border color of the dropdown view.
        /// </summary>
        public Android.Graphics.Color dropdownBorderColor
        {
            get { return _dropdownBorderColor; }
            set
            {
                _dropdownBorderColor = value;
                setupBackground();
            }
        }

        /// <summary>
        /// Flag if to show the dropdown view border.
        /// </summary>
        public bool showBorder
        {
            get { return _showBorder; }
            set
            {
                _showBorder = value;
                setupBackground();
            }
        }

        /// <summary>
        /// Flag to reverse the horizontal direction of the dropdown view making sure
        /// it will not be cutoff as long as there is enough width for it on screen.
        /// </summary>
        public bool reverseHorizontalDirection
        {
            get { return _reverseHorizontalDirection; }
            set
            {
                // Only stored; recalculateLocation reads it the next time the list is positioned.
                _reverseHorizontalDirection = value;
            }
        }

        #endregion
    }
}
