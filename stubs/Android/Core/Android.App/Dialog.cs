// Stand-in for the Android platform: Dialog and AlertDialog, kept in ActivityHost.Dialogs while shown.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnShowListener showListener;
        IDialogInterfaceOnCancelListener cancelListener;
        bool created;

        public Dialog(Context context) : this(context, 0) { }
        public Dialog(Context context, int themeResId)
        {
            // The context is kept as given and the theme id is only stored, whereas Android wraps
            // the context in a theme wrapper built from themeResId.
            Context = context;
            ThemeResId = themeResId;
            Window = new Window(context);
        }

        public Context Context { get; }
        public int ThemeResId { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool CanceledOnTouchOutside { get; private set; } = true;
        public string Title { get; private set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public View CurrentFocus => Window.CurrentFocus;

        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;
        public event EventHandler CancelEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        internal virtual void EnsureCreated()
        {
            if (created) return;
            created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            EnsureCreated();
            if (IsShowing) return;
            IsShowing = true;
            OnStart();
            ActivityHost.Add(this);
            Window.DecorView.DispatchAttachedToWindow();
            // The show listener and ShowEvent run synchronously inside Show here, as do the
            // dismiss and cancel callbacks below; Android posts them as messages to the dialog's
            // handler, so they run after the call returns.
            showListener?.OnShow(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            ActivityHost.Remove(this);
            Window.DecorView.DispatchDetachedFromWindow();
            OnStop();
            dismissListener?.OnDismiss(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            // The cancel listener and CancelEvent run on every call here, while Android runs them
            // at most once until the dialog is shown again.
            cancelListener?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void Hide()
        {
            if (!IsShowing) return;
            // Android's hide only makes the decor view invisible, and a later show just makes it
            // visible again; here IsShowing is cleared, so the next Show runs OnStart and
            // DispatchAttachedToWindow again.
            IsShowing = false;
            ActivityHost.Remove(this);
        }

        /// <summary>The back key (or a touch outside when CanceledOnTouchOutside): cancels a cancelable dialog.</summary>
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }

        /// <summary>A touch outside the dialog, as the host reports it.</summary>
        public void TouchOutside() { if (Cancelable && CanceledOnTouchOutside) Cancel(); }

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public void SetContentView(View view) => Window.SetContentView(view);
        public void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public virtual void SetTitle(string title) { Title = title; }
        public virtual void SetTitle(int titleId) { Title = Context.GetString(titleId); }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public void SetCanceledOnTouchOutside(bool cancel) { CanceledOnTouchOutside = cancel; if (cancel) Cancelable = true; }
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; }
        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) { showListener = listener; }
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; }

        public override string ToString() => GetType().Name + (Title != null ? " \"" + Title + "\"" : "");
    }

    public class AlertDialog : Dialog
    {
        public const int ThemeHoloLight = 3;
        public const int ThemeHoloDark = 2;
        public const int ThemeDeviceDefaultLight = 5;

        readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener)> buttons =
            new Dictionary<int, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();
        readonly Dictionary<int, Button> buttonViews = new Dictionary<int, Button>();
        View customView;
        TextView titleView, messageView;
        string[] items;
        EventHandler<DialogClickEventArgs> itemsHandler;

        protected internal AlertDialog(Context context) : base(context) { }
        protected internal AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string Message { get; private set; }
        public IReadOnlyList<string> Items => items;

        public void SetView(View view) { customView = view; }
        public void SetMessage(string message) { Message = message; if (messageView != null) messageView.Text = message; }
        public override void SetTitle(string title) { base.SetTitle(title); if (titleView != null) titleView.Text = title; }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler, null);
        public void SetButton(int whichButton, string text, IDialogInterfaceOnClickListener listener) => buttons[whichButton] = (text, null, listener);

        internal void SetItems(string[] values, EventHandler<DialogClickEventArgs> handler) { items = values; itemsHandler = handler; }

        /// <summary>The dialog's button (Positive -1, Negative -2, Neutral -3), or null when it has none.</summary>
        public Button GetButton(int whichButton)
        {
            return buttonViews.TryGetValue(whichButton, out var b) ? b : null;
        }

        /// <summary>Presses a button as the user would: runs its handler and dismisses the dialog.</summary>
        public void Press(DialogButtonType which) => GetButton((int)which)?.PerformClick();

        /// <summary>Picks an item of an item list dialog.</summary>
        public void PickItem(int index)
        {
            itemsHandler?.Invoke(this, new DialogClickEventArgs(index));
            Dismiss();
        }

        /// <summary>Builds the dialog's views as Android's alert layout nests them: parentPanel (vertical) holding the title,
        /// the message, customPanel/custom with the view set by SetView, and buttonPanel with the buttons (ids android:button1..3).</summary>
        internal override void EnsureCreated()
        {
            if (Window.ContentParent.ChildCount == 0)
            {
                LinearLayout.LayoutParams Row() => new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                var panel = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                if (Title != null) { titleView = new TextView(Context) { Id = Android.Resource.Id.Title, Text = Title }; panel.AddView(titleView, Row()); }
                if (Message != null) { messageView = new TextView(Context) { Id = Android.Resource.Id.Message, Text = Message }; panel.AddView(messageView, Row()); }
                if (items != null)
                {
                    var list = new ListView(Context) { Id = Android.Resource.Id.List };
                    list.Adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SelectDialogItem, items);
                    list.ItemClick += (s, e) => PickItem(e.Position);
                    panel.AddView(list, Row());
                }
                if (customView != null)
                {
                    var customPanel = new FrameLayout(Context);
                    var custom = new FrameLayout(Context);
                    custom.AddView(customView, customView.LayoutParameters ?? new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
                    customPanel.AddView(custom, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
                    panel.AddView(customPanel, Row());
                }
                if (buttons.Count > 0)
                {
                    var buttonPanel = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
                    foreach (var which in new[] { (int)DialogButtonType.Negative, (int)DialogButtonType.Neutral, (int)DialogButtonType.Positive })
                    {
                        if (!buttons.TryGetValue(which, out var b)) continue;
                        var id = which == -1 ? Android.Resource.Id.Button1 : which == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;
                        var button = new Button(Context) { Id = id, Text = b.text };
                        button.Click += (s, e) =>
                        {
                            b.handler?.Invoke(this, new DialogClickEventArgs(which));
                            b.listener?.OnClick(this, which);
                            Dismiss();
                        };
                        buttonViews[which] = button;
                        buttonPanel.AddView(button, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
                    }
                    panel.AddView(buttonPanel, Row());
                }
                Window.ContentParent.AddView(panel, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            }
            base.EnsureCreated();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int theme;
            string title, message;
            View view;
            bool cancelable = true;
            string[] items;
            EventHandler<DialogClickEventArgs> itemsHandler;
            IDialogInterfaceOnDismissListener dismissListener;
            readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener)> buttons =
                new List<(int, string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();

            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

            public Context Context => context;

            public Builder SetTitle(string value) { title = value; return this; }
            public Builder SetTitle(int resId) { title = context.GetString(resId); return this; }
            public Builder SetMessage(string value) { message = value; return this; }
            public Builder SetMessage(int resId) { message = context.GetString(resId); return this; }
            public Builder SetView(View value) { view = value; return this; }
            public Builder SetView(int layoutResId) { view = LayoutInflater.From(context).Inflate(layoutResId, null); return this; }
            public Builder SetCancelable(bool value) { cancelable = value; return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; return this; }
            public Builder SetItems(string[] values, EventHandler<DialogClickEventArgs> handler) { items = values; itemsHandler = handler; return this; }
            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener) { buttons.Add((which, text, handler, listener)); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-1, text, handler, null);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Button(-1, text, null, listener);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(-1, context.GetString(textId), handler, null);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-2, text, handler, null);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => Button(-2, text, null, listener);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(-2, context.GetString(textId), handler, null);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-3, text, handler, null);
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) => Button(-3, text, null, listener);

            public AlertDialog Create()
            {
                var d = new AlertDialog(context, theme);
                if (title != null) d.SetTitle(title);
                if (message != null) d.SetMessage(message);
                if (view != null) d.SetView(view);
                d.SetCancelable(cancelable);
                if (dismissListener != null) d.SetOnDismissListener(dismissListener);
                if (items != null) d.SetItems(items, itemsHandler);
                foreach (var b in buttons)
                    if (b.listener != null) d.SetButton(b.which, b.text, b.listener);
                    else d.SetButton(b.which, b.text, b.handler);
                return d;
            }

            public AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
        }
    }
}
