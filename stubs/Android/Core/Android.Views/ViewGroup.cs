// Stand-in for the Android platform: Android.Views.ViewGroup, holding its children.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract partial class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        IViewParent IViewParent.Parent => Parent;

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public IReadOnlyList<View> Children => children;

        public virtual bool ClipChildren { get; set; } = true;
        public virtual bool ClipToPadding { get; set; } = true;
        public virtual DescendantFocusability DescendantFocusability { get; set; }

        public virtual void AddView(View child) => AddView(child, -1, child?.LayoutParameters);
        public virtual void AddView(View child, int index) => AddView(child, index, child?.LayoutParameters);
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params ?? child.LayoutParameters ?? GenerateDefaultLayoutParams();
            // An index past the end appends here, where Android throws IndexOutOfBoundsException.
            if (index < 0 || index > children.Count) children.Add(child);
            else children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow) child.DispatchAttachedToWindow();
            RequestLayout();
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        /// <summary>
        /// Gives MarginLayoutParams, where Android's ViewGroup gives plain LayoutParams from the
        /// attributes.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }

        public virtual void RemoveView(View view)
        {
            var index = children.IndexOf(view);
            if (index >= 0) RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = children[index];
            children.RemoveAt(index);
            child.Parent = null;
            if (child.IsAttachedToWindow) child.DispatchDetachedFromWindow();
            OnViewRemoved(child);
            RequestLayout();
        }

        public virtual void RemoveViews(int start, int count)
        {
            for (int i = start + count - 1; i >= start; i--) RemoveViewAt(i);
        }

        public virtual void RemoveAllViews()
        {
            for (int i = children.Count - 1; i >= 0; i--) RemoveViewAt(i);
        }

        /// <summary>
        /// Still calls RequestLayout once per removed child, unlike Android's in-layout removal.
        /// </summary>
        public void RemoveAllViewsInLayout() => RemoveAllViews();

        protected internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in children.ToArray())
            {
                var found = child.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        protected internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            if (tag != null && tag.Equals(Tag)) return this;
            foreach (var child in children.ToArray())
            {
                var found = child.FindViewWithTagTraversal(tag);
                if (found != null) return found;
            }
            return null;
        }

        public override View FindFocus()
        {
            if (IsFocused) return this;
            foreach (var child in children.ToArray())
            {
                var f = child.FindFocus();
                if (f != null) return f;
            }
            return null;
        }

        public override void ClearFocus()
        {
            base.ClearFocus();
            FindFocus()?.ClearFocus();
        }

        internal override void DispatchAttachedToWindow()
        {
            base.DispatchAttachedToWindow();
            foreach (var child in children.ToArray()) child.DispatchAttachedToWindow();
        }

        internal override void DispatchDetachedFromWindow()
        {
            foreach (var child in children.ToArray()) child.DispatchDetachedFromWindow();
            base.DispatchDetachedFromWindow();
        }

        /// <summary>Lets the touch go to the child under it first (the host picks the target; children that are visible get it first).</summary>
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// Android's ViewGroup leaves this to View and measures no children; here each child that
        /// is not Gone is measured, and the spec sizes are kept even in Unspecified mode.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = MeasureSpec.GetSize(widthMeasureSpec), height = MeasureSpec.GetSize(heightMeasureSpec);
            foreach (var child in children.ToArray())
                if (child.Visibility != ViewStates.Gone)
                    MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(width, height);
        }

        protected virtual void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec)
        {
            var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            // Padding is not subtracted here, unlike Android's measureChild.
            child.Measure(ChildSpec(lp.Width, parentWidthMeasureSpec), ChildSpec(lp.Height, parentHeightMeasureSpec));
        }

        /// <summary>
        /// The parent's mode is ignored: MatchParent gives Exactly and WrapContent gives AtMost at
        /// the parent size, where Android passes Unspecified on and keeps AtMost for MatchParent.
        /// </summary>
        static int ChildSpec(int size, int parentSpec)
        {
            var parentSize = MeasureSpec.GetSize(parentSpec);
            if (size >= 0) return MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly);
            return MeasureSpec.MakeMeasureSpec(parentSize, size == LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
        }

        /// <summary>
        /// For example, AtMost 500 with padding 20 and a MatchParent child gives Exactly 480 here
        /// and AtMost 480 in Android.
        /// </summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension) =>
            ChildSpec(childDimension, MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasureSpec.GetSize(spec) - padding), MeasureSpec.GetMode(spec)));

        /// <summary>
        /// Android leaves this abstract; here each visible child sits at the top-left padding
        /// corner at its measured size.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in children.ToArray())
                if (child.Visibility != ViewStates.Gone)
                    child.Layout(PaddingLeft, PaddingTop, PaddingLeft + child.MeasuredWidth, PaddingTop + child.MeasuredHeight);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { if (source != null) { Width = source.Width; Height = source.Height; } }
            public LayoutParams(Context context, IAttributeSet attrs)
            {
                Width = Size(attrs, "layout_width");
                Height = Size(attrs, "layout_height");
            }

            internal static int Size(IAttributeSet attrs, string name)
            {
                var raw = Attr(attrs, name);
                // A missing size gives WrapContent here; Android throws for a missing layout_width
                // or layout_height.
                if (raw == null) return WrapContent;
                if (raw == "match_parent" || raw == "fill_parent") return MatchParent;
                if (raw == "wrap_content") return WrapContent;
                return (int)Android.Content.Res.AppResources.ParseDimension(Android.Content.Res.AppResources.Resolve(raw), Android.Content.Res.Resources.System.DisplayMetrics.Density);
            }

            internal static string Attr(IAttributeSet attrs, string name) => attrs.Android(name);

            public virtual int Width { get; set; }
            public virtual int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public MarginLayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                var all = Attr(attrs, "layout_margin");
                // A side attribute beats layout_margin here; in Android, a set layout_margin
                // overrides all four sides.
                int Get(string n) => Attr(attrs, n) != null || all != null ? Margin(Attr(attrs, n) ?? all) : 0;
                LeftMargin = Get("layout_marginLeft");
                TopMargin = Get("layout_marginTop");
                RightMargin = Get("layout_marginRight");
                BottomMargin = Get("layout_marginBottom");
                if (Attr(attrs, "layout_marginStart") != null) MarginStart = Margin(Attr(attrs, "layout_marginStart"));
                if (Attr(attrs, "layout_marginEnd") != null) MarginEnd = Margin(Attr(attrs, "layout_marginEnd"));
            }

            static int Margin(string raw) => (int)Android.Content.Res.AppResources.ParseDimension(Android.Content.Res.AppResources.Resolve(raw), Android.Content.Res.Resources.System.DisplayMetrics.Density);

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            /// <summary>
            /// Start and end alias left and right whatever the layout direction, unlike Android.
            /// </summary>
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
            public int MarginEnd { get => RightMargin; set => RightMargin = value; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }

    public enum DescendantFocusability { BeforeDescendants = 0x20000, AfterDescendants = 0x40000, BlockDescendants = 0x60000 }
}
