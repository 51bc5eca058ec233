// Stand-in for the Android Support library: AppCompat, CardView, ConstraintLayout, Design, v4 compat helpers and widgets, as plain C#.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Only stored here, whereas CardView redraws its rounded corners with the new radius.
        /// </summary>
        public float Radius { get; set; }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Support.V4.App
{
    // A fragment of the support library (the code only names the type).
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme).ToArgb();
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id, context.Theme);
        // Every permission is granted on this machine.
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => Android.Content.PM.Permission.Granted;
    }

    public class FileProvider : ContentProvider
    {
        public FileProvider() { }

        // content://<authority>/<path of the file>, as the provider would hand it to another app.
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + string.Join("/", (file.AbsolutePath ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Android.Net.Uri.Encode)));
    }
}

namespace Android.Support.V4.Text
{
    public static class TextUtilsCompat
    {
        static readonly string[] RtlLanguages = { "ar", "fa", "he", "iw", "ur", "yi", "ji", "ps", "sd", "ug", "dv", "ku" };

        // 1 (right to left) for the languages written so, else 0.
        public static int GetLayoutDirectionFromLocale(Java.Util.Locale locale)
        {
            // Decided by a fixed list of language codes; the support library looks at the locale's
            // script instead.
            var lang = locale?.Language?.ToLowerInvariant();
            return lang != null && RtlLanguages.Contains(lang) ? 1 : 0;
        }
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 0x00800003;
        public const int End = 0x00800005;
    }

    // The code only names the type.
    public static class ViewCompat
    {
    }
}

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        IOnRefreshListener listener;

        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Refreshing { get; set; }

        public void SetOnRefreshListener(IOnRefreshListener listener) { this.listener = listener; }

        // A pull-down by the user: refreshing starts and the listener hears of it.
        public void PerformRefresh()
        {
            Refreshing = true;
            listener?.OnRefresh();
        }

        public interface IOnRefreshListener
        {
            void OnRefresh();
        }
    }

    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;
        public const int StateIdle = 0;

        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        readonly HashSet<int> open = new HashSet<int>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int LockMode { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) { if (listener != null) listeners.Add(listener); }
        public void SetDrawerLockMode(int lockMode) { LockMode = lockMode; if (lockMode == LockModeLockedClosed) foreach (var g in open.ToList()) CloseDrawer(g); }
        /// <summary>
        /// The edge is ignored, so the lock mode applies to every drawer; the library keeps a
        /// separate lock mode per edge.
        /// </summary>
        public void SetDrawerLockMode(int lockMode, int edgeGravity) => SetDrawerLockMode(lockMode);
        public bool IsDrawerOpen(int gravity) => open.Contains(Norm(gravity));
        /// <summary>
        /// Unlike DrawerLayout, which checks the state of the given drawer view, this stub ignores
        /// the argument and gives true whenever any edge is open.
        /// </summary>
        public bool IsDrawerOpen(Android.Views.View drawer) => open.Count > 0;

        // The drawer is the child laid out at that edge; absent one, the second child.
        Android.Views.View DrawerView => ChildCount > 1 ? GetChildAt(1) : null;

        /// <summary>
        /// The real DrawerLayout throws when no drawer sits at that edge and animates through a
        /// settling state; here the edge is only recorded, and listeners at once get slide 1,
        /// opened and idle.
        /// </summary>
        public void OpenDrawer(int gravity)
        {
            if (!open.Add(Norm(gravity))) return;
            var drawer = DrawerView;
            foreach (var l in listeners.ToList()) { l.OnDrawerSlide(drawer, 1f); l.OnDrawerOpened(drawer); l.OnDrawerStateChanged(StateIdle); }
        }

        public void CloseDrawer(int gravity)
        {
            if (!open.Remove(Norm(gravity))) return;
            var drawer = DrawerView;
            foreach (var l in listeners.ToList()) { l.OnDrawerSlide(drawer, 0f); l.OnDrawerClosed(drawer); l.OnDrawerStateChanged(StateIdle); }
        }

        public void OpenDrawer(GravityFlags gravity) => OpenDrawer((int)gravity);
        public void CloseDrawer(GravityFlags gravity) => CloseDrawer((int)gravity);

        /// <summary>
        /// Keeps only the low three bits, so GravityCompat.Start (0x00800003) becomes 3, the same
        /// as Left, and End becomes 5, the same as Right; the library resolves Start and End by
        /// layout direction, and this stub does not.
        /// </summary>
        static int Norm(int gravity) => gravity & 0x7;

        public interface IDrawerListener
        {
            void OnDrawerClosed(Android.Views.View drawerView);
            void OnDrawerOpened(Android.Views.View drawerView);
            void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }

    public static class CompoundButtonCompat
    {
        public static void SetButtonTintList(CompoundButton button, ColorStateList tint) { button.ButtonTintList = tint; }
    }

    public static class TextViewCompat
    {
        public const int AutoSizeTextTypeNone = 0;

        /// <summary>
        /// Empty body: the library turns on autosizing for the TextView, while this stub leaves the
        /// view unchanged, as does the next method.
        /// </summary>
        public static void SetAutoSizeTextTypeWithDefaults(TextView textView, int autoSizeTextType) { }
        public static void SetAutoSizeTextTypeUniformWithConfiguration(TextView textView, int autoSizeMinTextSize, int autoSizeMaxTextSize, int autoSizeStepGranularity, int unit) { }
    }
}

namespace Android.Support.Constraints
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            /// <summary>
            /// Set only by code here, whereas the library's attribute constructor also builds the
            /// behavior named by the layout_behavior attribute.
            /// </summary>
            public Behavior Behavior { get; set; }
        }

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
        }
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class ScrollingViewBehavior : CoordinatorLayout.Behavior
        {
            public ScrollingViewBehavior() { }
            public ScrollingViewBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
