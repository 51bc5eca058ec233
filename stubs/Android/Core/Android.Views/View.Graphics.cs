// Stand-in for the Android platform: the drawing side of View/ViewGroup/Window (backgrounds, rectangles, animations).
using System;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public partial class View
    {
        Drawable background;

        public virtual Drawable Background
        {
            get => background;
            set => background = value;
        }

        /// <summary>The background colour when the background is a plain colour.</summary>
        public Color? BackgroundColor => (background as ColorDrawable)?.Color;

        /// <summary>The resource id of the background when set by resource.</summary>
        public int BackgroundResourceId { get; private set; }

        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); BackgroundResourceId = 0; }
        public virtual void SetBackgroundResource(int resid)
        {
            BackgroundResourceId = resid;
            Background = resid == 0 ? null : Resources.GetDrawableOrNull(resid);
        }
        public void SetBackgroundDrawable(Drawable d) { Background = d; BackgroundResourceId = 0; }
        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

        partial void ApplyBackgroundAttribute(string raw)
        {
            if (raw == null) return;
            var resolved = Android.Content.Res.AppResources.Resolve(raw);
            if (resolved != null && resolved.StartsWith("#")) background = new ColorDrawable(new Color(Android.Content.Res.AppResources.ParseColor(resolved)));
            else
            {
                var id = Android.Content.Res.AppResources.ReferenceId(raw);
                if (id != 0) { BackgroundResourceId = id; background = Resources.GetDrawableOrNull(id); }
            }
        }

        protected virtual void OnDraw(Canvas canvas) { }
        public virtual void Draw(Canvas canvas)
        {
            background?.Draw(canvas);
            OnDraw(canvas);
            DispatchDraw(canvas);
        }
        protected virtual void DispatchDraw(Canvas canvas) { }

        partial void FocusChangedHook(bool gainFocus, FocusSearchDirection direction) => OnFocusChanged(gainFocus, direction, null);
        protected virtual void OnFocusChanged(bool gainFocus, [Android.Runtime.GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect) { }

        public void GetDrawingRect(Rect outRect)
        {
            outRect.Set(0, 0, Width, Height);
        }

        public bool GetGlobalVisibleRect(Rect r)
        {
            var loc = new int[2];
            GetLocationInWindow(loc);
            // Nothing is clipped here, while Android clips the rectangle to each parent and
            // returns false when nothing is left.
            r.Set(loc[0], loc[1], loc[0] + Width, loc[1] + Height);
            return IsShown && Width > 0 && Height > 0;
        }

        public bool GetLocalVisibleRect(Rect r)
        {
            r.Set(0, 0, Width, Height);
            return IsShown;
        }

        public void GetHitRect(Rect outRect) => outRect.Set(Left, Top, Right, Bottom);

        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            // This gives the whole display here, while Android leaves out the area taken by system
            // bars and the on-screen keyboard.
            outRect.Set(0, 0, m.WidthPixels, m.HeightPixels);
        }
    }

    public abstract partial class ViewGroup
    {
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public void OffsetDescendantRectToMyCoords(View descendant, Rect rect)
        {
            for (var v = descendant; v != null && v != this; v = v.Parent as View)
                rect.Offset(v.Left, v.Top);
        }

        public void OffsetRectIntoDescendantCoords(View descendant, Rect rect)
        {
            for (var v = descendant; v != null && v != this; v = v.Parent as View)
                rect.Offset(-v.Left, -v.Top);
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            foreach (var child in Children)
                if (child.Visibility == ViewStates.Visible) child.Draw(canvas);
        }
    }

    public partial class Window
    {
        public void SetBackgroundDrawable(Drawable drawable) => DecorView.Background = drawable;
        public void SetBackgroundDrawableResource(int resId) => DecorView.SetBackgroundResource(resId);
    }

    public partial class Display
    {
        public void GetSize(Point outSize) { outSize.X = Width; outSize.Y = Height; }
        /// <summary>
        /// This is the same as GetSize here, while Android's real size includes the system
        /// decorations that GetSize leaves out.
        /// </summary>
        public void GetRealSize(Point outSize) => GetSize(outSize);
    }
}
