// Stand-in for the Android platform: Window, window manager, gravity and window flags.
using System;
using Android.Content;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Left = 3,
        Right = 5,
        Top = 48,
        Bottom = 80,
        CenterHorizontal = 1,
        CenterVertical = 16,
        Center = 17,
        FillHorizontal = 7,
        FillVertical = 112,
        Fill = 119,
        Start = 8388611,
        End = 8388613,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2,
        NotFocusable = 8,
        NotTouchable = 16,
        KeepScreenOn = 128,
        Fullscreen = 1024,
        LayoutNoLimits = 512,
        AltFocusableIm = 131072,
        Secure = 8192,
        TranslucentStatus = 67108864,
        TranslucentNavigation = 134217728,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    public enum WindowFeatures { NoTitle = 1 }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public float DimAmount { get; set; }
        public float Alpha { get; set; } = 1f;
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// Returns 1 whenever o is not null, where Android returns a bit mask of the fields that
        /// changed.
        /// </summary>
        public int CopyFrom(WindowManagerLayoutParams o)
        {
            if (o == null) return 0;
            Width = o.Width; Height = o.Height; Flags = o.Flags; Gravity = o.Gravity; SoftInputMode = o.SoftInputMode;
            DimAmount = o.DimAmount; Alpha = o.Alpha; X = o.X; Y = o.Y;
            return 1;
        }
    }

    /// <summary>The window of an Activity or Dialog: its decor view (holding the content), flags and attributes.</summary>
    public partial class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            Context = context;
            DecorView = new Android.Widget.FrameLayout(context);
            DecorView.LayoutParameters = new Android.Widget.FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            ContentParent = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            DecorView.AddView(ContentParent, new Android.Widget.FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        /// <summary>The android.R.id.content frame inside the decor view that holds the content view.</summary>
        public Android.Widget.FrameLayout ContentParent { get; }

        public Context Context { get; }
        public Android.Widget.FrameLayout DecorView { get; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public View CurrentFocus => DecorView.FindFocus();

        public void AddFlags(WindowManagerFlags flags) { Attributes.Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Attributes.Flags &= ~flags; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask); }
        public void SetSoftInputMode(SoftInput mode) { Attributes.SoftInputMode = mode; }
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) { Attributes.Gravity = gravity; }
        public void SetDimAmount(float amount) { Attributes.DimAmount = amount; }
        /// <summary>
        /// Always true here; Android returns whether the feature is supported and throws once
        /// content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;
        public int StatusBarColor { get; set; }
        public int NavigationBarColor { get; set; }

        public View FindViewById(int id) => DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);

        public void SetContentView(View view)
        {
            ContentParent.RemoveAllViews();
            if (view != null) ContentParent.AddView(view, view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void SetContentView(int layoutResId)
        {
            ContentParent.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResId, ContentParent, true);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params) => ContentParent.AddView(view, @params);
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
    }

    public sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public static readonly WindowManager Instance = new WindowManager();
        public Display DefaultDisplay { get; } = new Display();

        /// <summary>Views added straight to the window manager (overlays).</summary>
        public System.Collections.Generic.List<View> Views { get; } = new System.Collections.Generic.List<View>();
        /// <summary>
        /// Adding the same view twice lists it twice here, where Android throws
        /// IllegalStateException.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Views.Add(view); view.DispatchAttachedToWindow(); }
        /// <summary>
        /// A view that was never added is still dispatched as detached here, where Android throws
        /// IllegalArgumentException.
        /// </summary>
        public void RemoveView(View view) { Views.Remove(view); view.DispatchDetachedFromWindow(); }
    }

    public partial class Display : Java.Lang.Object
    {
        public int Width => Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels;
        public int Height => Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels;
        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            outMetrics.WidthPixels = m.WidthPixels; outMetrics.HeightPixels = m.HeightPixels; outMetrics.Density = m.Density;
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() : base(null) { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public int ThemeResId { get; private set; }
        public virtual void SetTheme(int resid) { ThemeResId = resid; }
    }

    public class ActionMode : Java.Lang.Object
    {
        public virtual void Finish() { }

        public interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }

    public interface IMenu
    {
        void Clear();
        int Size();
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        float downX, downY;
        long downTime;

        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }

        /// <summary>Down, then Up: a tap (single tap up + confirmed), or a fling when the pointer moved far.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    downX = e.GetX(); downY = e.GetY(); downTime = e.EventTime;
                    return listener.OnDown(e);
                case MotionEventActions.Up:
                    var dx = e.GetX() - downX;
                    var dy = e.GetY() - downY;
                    // A fixed 20-pixel slop stands in for Android's density-scaled touch slop, and
                    // any larger move flings, without Android's minimum-velocity check.
                    if (Math.Abs(dx) < 20 && Math.Abs(dy) < 20)
                    {
                        var handled = listener.OnSingleTapUp(e);
                        // The single tap is confirmed at once here, where Android waits out the
                        // double-tap timeout; double taps, long presses and show presses are never
                        // reported.
                        if (listener is IOnDoubleTapListener d) handled |= d.OnSingleTapConfirmed(e);
                        return handled;
                    }
                    // Velocity is in pixels per second over the whole gesture: for example, dx 300
                    // over 150 ms gives 2000.
                    var ms = Math.Max(1, e.EventTime - downTime);
                    return listener.OnFling(MotionEvent.Obtain(MotionEventActions.Down, downX, downY), e, dx * 1000 / ms, dy * 1000 / ms);
                case MotionEventActions.Move:
                    // Distances run from the down point to now, where Android gives the distance
                    // since the last scroll event and only starts scrolling past the touch slop.
                    return listener.OnScroll(MotionEvent.Obtain(MotionEventActions.Down, downX, downY), e, downX - e.GetX(), downY - e.GetY());
            }
            return false;
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public interface IOnDoubleTapListener
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual bool OnDoubleTapEvent(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
        }
    }
}
