// Stand-in for the Android platform: PopupWindow and Toast, kept in ActivityHost.Popups / ActivityHost.Toasts.
using System;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        IOnDismissListener dismissListener;
        View contentView;

        public PopupWindow(Context context) { Context = context; }
        public PopupWindow(View contentView) : this(contentView, 0, 0) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            Context = contentView?.Context;
            ContentView = contentView;
            Width = width;
            Height = height;
            Focusable = focusable;
        }
        public PopupWindow(int width, int height) { Width = width; Height = height; }

        public Context Context { get; }

        public View ContentView
        {
            get => contentView;
            set
            {
                if (IsShowing && contentView != null) contentView.DispatchDetachedFromWindow();
                contentView = value;
                if (IsShowing) contentView?.DispatchAttachedToWindow();
            }
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public bool IsShowing { get; private set; }
        public View Anchor { get; private set; }
        public GravityFlags Gravity { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public Android.Graphics.Drawables.Drawable Background { get; private set; }
        public int AnimationStyle { get; set; }
        public float Elevation { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public event EventHandler DismissEvent;

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background) { Background = background; }
        public void SetOnDismissListener(IOnDismissListener listener) { dismissListener = listener; }

        public void ShowAtLocation(View parent, [Android.Runtime.GeneratedEnum] GravityFlags gravity, int x, int y)
        {
            Anchor = parent; Gravity = gravity; X = x; Y = y;
            Show();
        }

        public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
        public void ShowAsDropDown(View anchor, int xoff, int yoff)
        {
            Anchor = anchor; X = xoff; Y = yoff;
            Show();
        }

        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity)
        {
            Gravity = gravity;
            ShowAsDropDown(anchor, xoff, yoff);
        }

        void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            ActivityHost.Add(this);
            contentView?.DispatchAttachedToWindow();
        }

        /// <summary>
        /// Does nothing here, whereas Android's reapplies the window's current settings on screen.
        /// </summary>
        public void Update() { }
        /// <summary>
        /// These overloads only store what they are given, so a width or height of -1 is kept as
        /// -1, whereas Android treats -1 as keeping the current size.
        /// </summary>
        public void Update(int width, int height) { Width = width; Height = height; }
        public void Update(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public void Update(View anchor, int width, int height) { Anchor = anchor; Width = width; Height = height; }
        public void Update(View anchor, int xoff, int yoff, int width, int height) { Anchor = anchor; X = xoff; Y = yoff; Width = width; Height = height; }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            ActivityHost.Remove(this);
            contentView?.DispatchDetachedFromWindow();
            dismissListener?.OnDismiss();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public interface IOnDismissListener
        {
            void OnDismiss();
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        DateTime shownAt;

        public Toast(Context context) { Context = context; }

        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public GravityFlags Gravity { get; private set; }
        public bool WasShown { get; private set; }

        /// <summary>On screen for 2 s (short) or 3.5 s (long) after Show.</summary>
        public bool IsShowing => WasShown && DateTime.UtcNow - shownAt < TimeSpan.FromMilliseconds(Duration == ToastLength.Long ? 3500 : 2000);

        public static Toast MakeText(Context context, string text, [Android.Runtime.GeneratedEnum] ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, [Android.Runtime.GeneratedEnum] ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, [Android.Runtime.GeneratedEnum] ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        public void SetText(string text) { Text = text; }
        public void SetText(int resId) { Text = Context.GetString(resId); }
        /// <summary>
        /// The offsets are ignored and not kept, whereas Android's Toast records them for placing
        /// the toast.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { Gravity = gravity; }

        public void Show()
        {
            WasShown = true;
            shownAt = DateTime.UtcNow;
            ActivityHost.Add(this);
        }

        public void Cancel() { shownAt = DateTime.MinValue; }

        public override string ToString() => "Toast \"" + Text + "\"";
    }
}
