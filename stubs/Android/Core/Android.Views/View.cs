// Stand-in for the Android platform: Android.Views.View, a plain view that keeps its state and listeners.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum LayoutDirection { Ltr = 0, Rtl = 1, Inherit = 2, Locale = 3 }

    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    public interface IViewParent
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public partial class View : Java.Lang.Object
    {
        readonly Dictionary<int, Java.Lang.Object> keyedTags = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnLayoutChangeListener> layoutChangeListeners = new List<IOnLayoutChangeListener>();
        readonly List<IOnAttachStateChangeListener> attachListeners = new List<IOnAttachStateChangeListener>();
        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        IOnTouchListener touchListener;
        IOnKeyListener keyListener;
        ViewStates visibility = ViewStates.Visible;
        bool enabled = true;
        bool focused;
        ViewTreeObserver treeObserver;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            Attributes = attrs;
            if (attrs != null) ApplyViewAttributes(attrs);
        }
        /// <summary>
        /// defStyleAttr and defStyleRes are ignored here, while Android applies that default
        /// style's attributes before the ones in the layout XML.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }

        /// <summary>The plain android: attributes every view takes from its layout XML.</summary>
        void ApplyViewAttributes(IAttributeSet attrs)
        {
            var id = attrs.Android("id");
            if (id != null) Id = Android.Content.Res.AppResources.ReferenceId(id);
            var v = attrs.Android("visibility");
            if (v != null) visibility = ParseVisibility(v);
            if (attrs.Android("enabled") == "false") enabled = false;
            if (attrs.Android("clickable") is string c) Clickable = c == "true";
            if (attrs.Android("focusable") is string f) Focusable = f == "true";
            if (this is ViewGroup group && attrs.Android("animateLayoutChanges") == "true") group.LayoutTransition = new Android.Animation.LayoutTransition();
            if (attrs.Android("tag") is string tag) Tag = new Java.Lang.String(Android.Content.Res.AppResources.Resolve(tag));
            if (attrs.Android("alpha") is string alpha && float.TryParse(alpha, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var a)) Alpha = a;
            if (attrs.Android("contentDescription") is string cd) ContentDescription = Android.Content.Res.AppResources.Resolve(cd);
            // The int cast truncates, while Android reads these values as pixel sizes that round
            // to nearest and give at least one pixel for any nonzero value.
            int Dim(string name, int fallback) => attrs.Android(name) is string raw
                ? (int)Android.Content.Res.AppResources.ParseDimension(Android.Content.Res.AppResources.Resolve(raw), Android.Content.Res.Resources.System.DisplayMetrics.Density)
                : fallback;
            var all = Dim("padding", 0);
            // Single sides win over android:padding here, while Android lets android:padding, when
            // set, replace all four sides.
            SetPadding(Dim("paddingLeft", Dim("paddingStart", all)), Dim("paddingTop", all), Dim("paddingRight", Dim("paddingEnd", all)), Dim("paddingBottom", all));
            MinimumHeight = Dim("minHeight", 0);
            MinimumWidth = Dim("minWidth", 0);
            ApplyBackgroundAttribute(attrs.Android("background"));
        }

        partial void ApplyBackgroundAttribute(string raw);

        internal static ViewStates ParseVisibility(string raw) =>
            raw == "gone" ? ViewStates.Gone : raw == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        /// <summary>The layout XML attributes this view was inflated with (null when made in code).</summary>
        public IAttributeSet Attributes { get; private set; }

        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.System;

        /// <summary>
        /// An unset id is 0 here, while Android's is -1 (View.NO_ID).
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>The name of the view's id in the app's Resource.Id (or of an id made up for an @+id the app's class lacks).</summary>
        public string IdName => AppResourcesName(Id);
        public virtual Java.Lang.Object Tag { get; set; }
        public Java.Lang.Object GetTag(int key) => keyedTags.TryGetValue(key, out var v) ? v : null;
        public void SetTag(int key, Java.Lang.Object tag) { keyedTags[key] = tag; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set
            {
                if (visibility == value) return;
                visibility = value;
                OnVisibilityChanged(this, value);
            }
        }

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }

        /// <summary>True when this view and all its parents are visible.</summary>
        public bool IsShown
        {
            get
            {
                // A view with no parent counts as shown here, while Android returns false for a
                // view that is not attached to a window.
                for (var v = this; v != null; v = v.Parent as View)
                    if (v.Visibility != ViewStates.Visible) return false;
                return true;
            }
        }

        public virtual bool Enabled { get => enabled; set => enabled = value; }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public virtual bool Activated { get; set; }
        public virtual bool Selected { get; set; }
        public virtual bool Pressed { get; set; }
        public virtual bool SaveEnabled { get; set; } = true;
        public virtual bool HorizontalScrollBarEnabled { get; set; }
        public virtual bool VerticalScrollBarEnabled { get; set; }
        public virtual bool HapticFeedbackEnabled { get; set; }
        public virtual bool SoundEffectsEnabled { get; set; }
        public virtual bool KeepScreenOn { get; set; }
        public virtual string ContentDescription { get; set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual float ScaleX { get; set; } = 1f;
        public virtual float ScaleY { get; set; } = 1f;
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public virtual float TranslationZ { get; set; }
        public virtual float Elevation { get; set; }
        public virtual float Rotation { get; set; }
        public virtual float PivotX { get; set; }
        public virtual float PivotY { get; set; }
        public virtual LayoutDirection LayoutDirection { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float GetX() => Left + TranslationX;
        public float GetY() => Top + TranslationY;
        public void SetX(float x) { TranslationX = x - Left; }
        public void SetY(float y) { TranslationY = y - Top; }
        public float X { get => GetX(); set => SetX(value); }
        public float Y { get => GetY(); set => SetY(value); }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        /// <summary>
        /// Start and end are always left and right here, while Android swaps them for a
        /// right-to-left layout direction.
        /// </summary>
        public int PaddingStart => PaddingLeft;
        public int PaddingEnd => PaddingRight;
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public virtual void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

        public int MinimumHeight { get; private set; }
        public int MinimumWidth { get; private set; }
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }
        public void SetMinimumWidth(int minWidth) { MinimumWidth = minWidth; }
        public bool IsScrollContainer { get; private set; }
        public void SetScrollContainer(bool isScrollContainer) { IsScrollContainer = isScrollContainer; }

        // ---- tree ----

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                var v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public View FindViewById(int id)
        {
            if (id == 0 || id == -1) return null;
            return FindViewTraversal(id);
        }

        protected internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public View FindViewWithTag(Java.Lang.Object tag) => FindViewWithTagTraversal(tag);
        protected internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag != null && tag.Equals(Tag) ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        // ---- window attachment ----

        public bool IsAttachedToWindow { get; private set; }
        public IBinder WindowToken => IsAttachedToWindow ? Android.App.ActivityHost.WindowToken : null;
        public IBinder ApplicationWindowToken => WindowToken;

        internal virtual void DispatchAttachedToWindow()
        {
            if (IsAttachedToWindow) return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            foreach (var l in attachListeners.ToArray()) l.OnViewAttachedToWindow(this);
        }

        internal virtual void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow) return;
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
            foreach (var l in attachListeners.ToArray()) l.OnViewDetachedFromWindow(this);
        }

        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }
        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();

        public void AddOnAttachStateChangeListener(IOnAttachStateChangeListener listener) { if (listener != null) attachListeners.Add(listener); }
        public void RemoveOnAttachStateChangeListener(IOnAttachStateChangeListener listener) { attachListeners.Remove(listener); }

        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                var root = RootView;
                if (root != this) return root.ViewTreeObserver;
                return treeObserver ?? (treeObserver = new ViewTreeObserver());
            }
        }

        // ---- click, long click, touch, key ----

        EventHandler click;
        EventHandler<LongClickEventArgs> longClick;

        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add { longClick += value; LongClickable = true; }
            remove { longClick -= value; }
        }

        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<KeyEventArgs> KeyPress;

        public virtual void SetOnClickListener(IOnClickListener l)
        {
            clickListener = l;
            if (l != null) Clickable = true;
        }

        public virtual void SetOnLongClickListener(IOnLongClickListener l)
        {
            longClickListener = l;
            if (l != null) LongClickable = true;
        }

        public virtual void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }
        public virtual void SetOnKeyListener(IOnKeyListener l) { keyListener = l; }

        public bool HasOnClickListeners => clickListener != null || click != null;

        /// <summary>Fires the click listener and Click handlers as a tap would; false when there are none.</summary>
        public virtual bool PerformClick()
        {
            var handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (click != null) { click(this, EventArgs.Empty); handled = true; }
            return handled;
        }

        public bool CallOnClick() => PerformClick();

        public virtual bool PerformLongClick()
        {
            var handled = false;
            if (longClickListener != null) handled = longClickListener.OnLongClick(this);
            if (longClick != null)
            {
                var args = new LongClickEventArgs(true);
                longClick(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        /// <summary>Hands a touch event to the touch listener/handlers, then to OnTouchEvent (an Up on a clickable view clicks it).</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e)) return true;
            if (Touch != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled) return Clickable || LongClickable;
            // a tap that moves the focus into a view focusable in touch mode (a text field) only focuses it, as on Android
            var focusTaken = e.Action == MotionEventActions.Up && FocusableInTouchMode && !IsFocused && RequestFocus();
            // Any Up event on a clickable view clicks it here, with no earlier Down, pressed state
            // or long-press timing, while Android clicks only when the gesture pressed the view.
            if (e.Action == MotionEventActions.Up && Clickable)
            {
                if (!focusTaken) PerformClick();
                return true;
            }
            // A view that is only focusable in touch mode also claims the event here, while
            // Android returns false unless the view is clickable, long-clickable or
            // context-clickable.
            return Clickable || LongClickable || FocusableInTouchMode;
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            // The key listener runs even on a disabled view here, while Android calls it only when
            // the view is enabled.
            if (keyListener != null && keyListener.OnKey(this, e.KeyCode, e)) return true;
            if (KeyPress != null)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled) return true;
            }
            // Multiple goes to OnKeyUp here, while Android sends that action to OnKeyMultiple.
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;

        // ---- focus ----

        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public virtual IOnFocusChangeListener OnFocusChangeListener { get; set; }

        public virtual bool IsFocused => focused;
        public virtual bool HasFocus => focused || FindFocus() != null;
        public virtual View FindFocus() => focused ? this : null;

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);

        public virtual bool RequestFocus(FocusSearchDirection direction)
        {
            // Only enabled and visible are checked here, while Android also refuses a view that is
            // not focusable, or, in touch mode, one that is not focusable in touch mode.
            if (!Enabled || Visibility != ViewStates.Visible) return false;
            if (focused) return true;
            var current = RootView.FindFocus();
            current?.SetFocused(false, direction);
            SetFocused(true, direction);
            return true;
        }

        public virtual void ClearFocus() { if (focused) SetFocused(false, FocusSearchDirection.Forward); }

        void SetFocused(bool value, FocusSearchDirection direction)
        {
            focused = value;
            FocusChangedHook(value, direction);
            OnFocusChangeListener?.OnFocusChange(this, value);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, value));
        }

        partial void FocusChangedHook(bool gainFocus, FocusSearchDirection direction);

        // ---- measure and layout ----

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        /// <summary>
        /// No measured state bits are added here, unlike Android, which can set a too-small flag in
        /// the high bits.
        /// </summary>
        public int MeasuredWidthAndState => MeasuredWidth;
        public int MeasuredHeightAndState => MeasuredHeight;
        public bool IsLaidOut { get; private set; }

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public void AddOnLayoutChangeListener(IOnLayoutChangeListener listener) { if (listener != null) layoutChangeListeners.Add(listener); }
        public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener listener) { layoutChangeListeners.Remove(listener); }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public static int GetDefaultSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);
            return mode == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        }

        public static int ResolveSize(int size, int measureSpec)
        {
            var specSize = MeasureSpec.GetSize(measureSpec);
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.AtMost: return Math.Min(size, specSize);
                case MeasureSpecMode.Exactly: return specSize;
                default: return size;
            }
        }

        /// <summary>Places the view; fires OnSizeChanged, OnLayout and the layout change listeners as Android does.</summary>
        public virtual void Layout(int l, int t, int r, int b)
        {
            int oldL = Left, oldT = Top, oldR = Right, oldB = Bottom;
            var changed = l != oldL || t != oldT || r != oldR || b != oldB;
            Left = l; Top = t; Right = r; Bottom = b;
            if (changed && (r - l != oldR - oldL || b - t != oldB - oldT))
                OnSizeChanged(r - l, b - t, oldR - oldL, oldB - oldT);
            // OnLayout runs on every call here, while Android skips it when the bounds are
            // unchanged and no measure pass asked for a new layout.
            OnLayout(changed, l, t, r, b);
            IsLaidOut = true;
            if (changed)
            {
                foreach (var listener in layoutChangeListeners.ToArray())
                    listener.OnLayoutChange(this, l, t, r, b, oldL, oldT, oldR, oldB);
                LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldL, oldT, oldR, oldB));
            }
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

        public virtual void RequestLayout() { Parent?.RequestLayout(); }
        public virtual void ForceLayout() { }
        /// <summary>
        /// Invalidate and PostInvalidate do nothing here, while Android schedules a redraw of the
        /// view.
        /// </summary>
        public virtual void Invalidate() { }
        public void PostInvalidate() { }
        public virtual void RefreshDrawableState() { }

        /// <summary>
        /// This is the same as the window location here, while Android adds the window's own
        /// position on the screen.
        /// </summary>
        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);

        public void GetLocationInWindow(int[] location)
        {
            if (location == null || location.Length < 2) return;
            float x = 0, y = 0;
            // The sum neither subtracts the parents' ScrollX and ScrollY nor applies scale and
            // rotation, both of which Android's location does.
            for (var v = this; v != null; v = v.Parent as View) { x += v.GetX(); y += v.GetY(); }
            location[0] = (int)x;
            location[1] = (int)y;
        }

        // ---- scrolling ----

        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        IOnScrollChangeListener scrollListener;
        public void SetOnScrollChangeListener(IOnScrollChangeListener l) { scrollListener = l; }

        /// <summary>Scrolls the content; fires OnScrollChanged and the scroll change listener/handlers when it moved.</summary>
        public virtual void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            if (oldX == x && oldY == y) return;
            ScrollX = x; ScrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
            scrollListener?.OnScrollChange(this, x, y, oldX, oldY);
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(x, y, oldX, oldY));
        }

        public void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);
        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }
        public virtual bool CanScrollVertically(int direction) => false;
        public virtual bool CanScrollHorizontally(int direction) => false;

        public interface IOnScrollChangeListener { void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int scrollX, int scrollY, int oldScrollX, int oldScrollY) { ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }

        // ---- posting to the UI thread ----

        public bool Post(Action action) { Looper.MainLooper.Post(action, 0); return true; }
        public bool Post(Java.Lang.IRunnable action) => Post(action.Run);
        public bool PostDelayed(Action action, long delayMillis) { Looper.MainLooper.Post(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => PostDelayed(action.Run, delayMillis);
        public bool RemoveCallbacks(Action action) => Looper.MainLooper.Remove(action);
        public bool RemoveCallbacks(Java.Lang.IRunnable action) => Looper.MainLooper.Remove(action);

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public virtual void OnScreenStateChanged(int screenState) { }

        public override string ToString() => GetType().Name + "{" + (AppResourcesName(Id) ?? Id.ToString()) + "}";

        internal static string AppResourcesName(int id)
        {
            if (id == 0) return null;
            if ((id >> 24) == 0x01)
                foreach (var f in typeof(Android.Resource.Id).GetFields())
                    if ((int)f.GetValue(null) == id) return "android:" + char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1);
            return Android.Content.Res.AppResources.GetName("id", id);
        }

        // ---- nested types ----

        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnLongClickListener { bool OnLongClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
        public interface IOnKeyListener { bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e); }
        public interface IOnFocusChangeListener { void OnFocusChange(View v, bool hasFocus); }

        public interface IOnLayoutChangeListener
        {
            void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
        }

        public interface IOnAttachStateChangeListener
        {
            void OnViewAttachedToWindow(View attachedView);
            void OnViewDetachedFromWindow(View detachedView);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
            public bool Handled { get; set; }
            public bool HasFocus { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
            }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
            public int OldLeft { get; }
            public int OldTop { get; }
            public int OldRight { get; }
            public int OldBottom { get; }
        }

        public static class MeasureSpec
        {
            const int ModeMask = unchecked((int)0xC0000000);
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }
}
