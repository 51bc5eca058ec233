// Stand-in for the Android platform: TextView, EditText, Button and the compound buttons, keeping their text and
// state and firing text watchers, editor actions and checked changes as Android does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public partial class TextView : View
    {
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        SpannableStringBuilder editable;
        ICharSequence formatted;
        IOnEditorActionListener editorActionListener;
        TextPaint paint;
        bool syncing;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { ApplyTextAttributes(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { ApplyTextAttributes(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { ApplyTextAttributes(attrs); }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        void ApplyTextAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            if (attrs.Android("text") is string text) SetTextCore(new Java.Lang.String(AppResources.Resolve(text) ?? ""), false);
            if (attrs.Android("hint") is string hint) Hint = AppResources.Resolve(hint);
            if (attrs.Android("textColor") is string color && AppResources.Resolve(color) is string c && c.StartsWith("#")) CurrentTextColor = AppResources.ParseColor(c);
            if (attrs.Android("textSize") is string size) TextSize = AppResources.ParseDimension(AppResources.Resolve(size), Resources.DisplayMetrics.ScaledDensity);
            if (attrs.Android("maxLines") is string maxLines && int.TryParse(maxLines, out var m)) MaxLines = m;
            if (attrs.Android("singleLine") == "true") MaxLines = 1;
            if (attrs.Android("textAllCaps") == "true") AllCaps = true;
            if (attrs.Android("imeOptions") is string ime) ImeOptions = ime.Contains("actionDone") ? ImeAction.Done : ime.Contains("actionNext") ? ImeAction.Next : ime.Contains("actionSearch") ? ImeAction.Search : ime.Contains("actionGo") ? ImeAction.Go : ime.Contains("actionSend") ? ImeAction.Send : ImeAction.Unspecified;
            if (attrs.Android("inputType") is string input) inputType = ParseInputType(input);
        }

        static InputTypes ParseInputType(string raw)
        {
            InputTypes t = 0;
            foreach (var part in raw.Split('|'))
                switch (part.Trim())
                {
                    case "text": t |= InputTypes.ClassText; break;
                    case "number": t |= InputTypes.ClassNumber; break;
                    case "numberDecimal": t |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
                    case "numberSigned": t |= InputTypes.ClassNumber | InputTypes.NumberFlagSigned; break;
                    case "phone": t |= InputTypes.ClassPhone; break;
                    case "textPassword": t |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
                    case "numberPassword": t |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
                    case "textEmailAddress": t |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
                    case "textCapCharacters": t |= InputTypes.ClassText | InputTypes.TextFlagCapCharacters; break;
                    case "textMultiLine": t |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
                    case "textNoSuggestions": t |= InputTypes.ClassText | InputTypes.TextFlagNoSuggestions; break;
                }
            return t;
        }

        // ---- text ----

        SpannableStringBuilder Buffer
        {
            get
            {
                if (editable == null)
                {
                    editable = new SpannableStringBuilder(formatted ?? new Java.Lang.String(""));
                    editable.BeforeChange += OnBufferBeforeChange;
                    editable.AfterChange += OnBufferAfterChange;
                }
                return editable;
            }
        }

        public virtual string Text
        {
            get => formatted?.ToString() ?? editable?.ToString() ?? "";
            set => SetTextCore(value == null ? null : new Java.Lang.String(value), true);
        }

        public virtual ICharSequence TextFormatted
        {
            get => editable != null ? (ICharSequence)editable : formatted ?? new Java.Lang.String("");
            set => SetTextCore(value, true);
        }

        /// <summary>The live editable text; changing it changes the view's text and fires its watchers.</summary>
        public IEditable EditableText => Buffer;

        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(ICharSequence text) => TextFormatted = text;
        public void SetText(int resid) => Text = Context.GetString(resid);
        public void SetText(int resid, BufferType type) => SetText(resid);
        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
        /// <summary>
        /// Replaces the whole text, so watchers see a change starting at 0 over the old length.
        /// Android's appends at the end and reports a start equal to the old length and a before
        /// count of 0.
        /// </summary>
        public void Append(string text) => Text = Text + text;

        public int Length() => Text.Length;

        void SetTextCore(ICharSequence value, bool notify)
        {
            value = value ?? new Java.Lang.String("");
            // The stored text itself is upper-cased, so Text returns capitals. Android applies all
            // caps only when displaying and keeps the text as it was set.
            if (AllCaps && !(value is ISpanned)) value = new Java.Lang.String(value.ToString().ToUpperInvariant());
            if (!notify || (watchers.Count == 0 && TextChanged == null && BeforeTextChanged == null && AfterTextChanged == null))
            {
                formatted = value;
                DropBuffer();
                OnTextChanged(new Java.Lang.String(value.ToString()), 0, 0, value.Length());
                return;
            }
            // Android replaces the whole text: before (0, old length, new length), then on/after text changed.
            var buffer = Buffer;
            formatted = null;
            buffer.Replace(0, buffer.Length(), value);
            if (value is ISpanned spanned && !(value is SpannableStringBuilder))
            {
                formatted = value;
                DropBuffer();
            }
        }

        void DropBuffer()
        {
            if (editable == null) return;
            editable.BeforeChange -= OnBufferBeforeChange;
            editable.AfterChange -= OnBufferAfterChange;
            editable = null;
        }

        void OnBufferBeforeChange(int start, int before, int count)
        {
            var text = new Java.Lang.String(editable.ToString());
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(text, start, before, count);
            BeforeTextChanged?.Invoke(this, new BeforeTextChangedEventArgs(text, start, before, count));
        }

        void OnBufferAfterChange(int start, int before, int count)
        {
            formatted = null;
            var buffer = editable;
            OnTextChanged(buffer, start, before, count);
            foreach (var w in watchers.ToArray()) w.OnTextChanged(buffer, start, before, count);
            TextChanged?.Invoke(this, new TextChangedEventArgs(buffer, start, before, count));
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(buffer);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(buffer));
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<BeforeTextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void AddTextChangedListener(ITextWatcher watcher) { if (watcher != null) watchers.Add(watcher); }
        public void RemoveTextChangedListener(ITextWatcher watcher) { watchers.Remove(watcher); }

        public virtual string Hint { get; set; }
        public ICharSequence HintFormatted { get => Hint == null ? null : new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        public void SetHint(int resid) => Hint = Context.GetString(resid);

        public string Error { get; private set; }
        public Drawable ErrorIcon { get; private set; }
        public void SetError(string error, Drawable icon) { Error = error; ErrorIcon = icon; }
        public void SetError(ICharSequence error, Drawable icon) => SetError(error?.ToString(), icon);
        public string ErrorFormatted => Error;

        // ---- looks ----

        public int CurrentTextColor { get; private set; } = unchecked((int)0xFF000000);
        public ColorStateList TextColors { get; private set; }
        public int CurrentHintTextColor { get; private set; } = unchecked((int)0xFF808080);
        public void SetTextColor(Color color) { CurrentTextColor = color.ToArgb(); TextColors = null; }
        public void SetTextColor(ColorStateList colors) { TextColors = colors; CurrentTextColor = colors?.DefaultColor ?? CurrentTextColor; }
        public void SetHintTextColor(Color color) { CurrentHintTextColor = color.ToArgb(); }
        public void SetHintTextColor(ColorStateList colors) { CurrentHintTextColor = colors?.DefaultColor ?? CurrentHintTextColor; }

        /// <summary>The text size in pixels.</summary>
        public virtual float TextSize { get; set; } = 14f;
        public virtual void SetTextSize([GeneratedEnum] ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);

        public virtual GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public virtual Typeface Typeface { get; set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public virtual void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
        public virtual void SetTypeface(Typeface tf) { Typeface = tf; }

        public TextPaint Paint
        {
            get
            {
                if (paint == null) paint = new TextPaint();
                paint.TextSize = TextSize;
                if (Typeface != null) paint.SetTypeface(Typeface);
                return paint;
            }
        }

        public virtual int MaxLines { get; set; } = int.MaxValue;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        /// <summary>
        /// Sets only the maximum, whereas Android's also fixes the minimum line count and the
        /// height to that number of lines.
        /// </summary>
        public void SetLines(int lines) => MaxLines = lines;
        public void SetSingleLine() => MaxLines = 1;
        /// <summary>
        /// False leaves MaxLines as it is, whereas Android's restores multi-line text.
        /// </summary>
        public void SetSingleLine(bool singleLine) { if (singleLine) MaxLines = 1; }
        public int MinHeight { get; private set; }
        public int MinWidth { get; private set; }
        public void SetMinHeight(int minHeight) { MinHeight = minHeight; SetMinimumHeight(minHeight); }
        public void SetMinWidth(int minWidth) { MinWidth = minWidth; SetMinimumWidth(minWidth); }
        /// <summary>
        /// Ignores its argument, unlike Android's.
        /// </summary>
        public void SetMinLines(int minLines) { }
        public bool AllCaps { get; private set; }
        public void SetAllCaps(bool allCaps) { AllCaps = allCaps; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public void SetEllipsize(TextUtils.TruncateAt where) => Ellipsize = where;
        /// <summary>
        /// Plain padding with no room for compound drawables, whose setters below store nothing.
        /// </summary>
        public int CompoundPaddingLeft => PaddingLeft;
        public int CompoundPaddingRight => PaddingRight;
        public int CompoundPaddingTop => PaddingTop;
        public int CompoundPaddingBottom => PaddingBottom;
        /// <summary>
        /// Counts lines only by newline characters, capped by MaxLines, with no word wrap. A long
        /// line that Android would wrap onto two lines counts as 1 here.
        /// </summary>
        public int LineCount => MaxLines < int.MaxValue ? System.Math.Min(MaxLines, Text.Split('\n').Length) : Text.Split('\n').Length;
        /// <summary>
        /// A fixed 1.2 times TextSize, whereas Android's comes from the font metrics and the line
        /// spacing.
        /// </summary>
        public int LineHeight => (int)(TextSize * 1.2f);
        public Layout Layout => new StaticLayout(Text, Paint, Width, LayoutAlignment.AlignNormal, 1f, 0f, false);
        /// <summary>
        /// These setters, down to SetHorizontallyScrolling, ignore their arguments, whereas
        /// Android's change the drawables, spacing, appearance, shadow or scrolling.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public void SetLineSpacing(float add, float mult) { }
        public void SetTextAppearance(int resId) { }
        public void SetTextAppearance(Context context, int resId) { }
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public void SetHorizontallyScrolling(bool whether) { }
        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Text.Method.IKeyListener KeyListener { get; set; }
        public ActionMode.ICallback CustomSelectionActionModeCallback { get; set; }
        public ActionMode.ICallback CustomInsertionActionModeCallback { get; set; }
        public bool LinksClickable { get; set; }
        public virtual bool TextIsSelectable { get; set; }
        public void SetTextIsSelectable(bool selectable) => TextIsSelectable = selectable;
        public void SetFilters(IInputFilter[] filters) => Buffer.SetFilters(filters);
        public IInputFilter[] GetFilters() => Buffer.GetFilters();

        // ---- input ----

        InputTypes inputType = InputTypes.ClassText;
        public virtual InputTypes InputType { get => inputType; set => inputType = value; }
        public virtual void SetRawInputType([GeneratedEnum] InputTypes type) => inputType = type;
        public virtual ImeAction ImeOptions { get; set; }
        public int SelectionStart { get; protected set; }
        public int SelectionEnd { get; protected set; }
        public bool HasSelection => SelectionStart != SelectionEnd;
        public virtual bool CursorVisible { get; set; } = true;

        public event EventHandler<EditorActionEventArgs> EditorAction;
        public void SetOnEditorActionListener(IOnEditorActionListener l) { editorActionListener = l; }

        /// <summary>The IME action key (Done, Next…): the listener, then the EditorAction handlers.</summary>
        public virtual void OnEditorAction([GeneratedEnum] ImeAction actionCode)
        {
            if (editorActionListener != null && editorActionListener.OnEditorAction(this, actionCode, null)) return;
            if (EditorAction != null)
            {
                var args = new EditorActionEventArgs(false, actionCode, null);
                EditorAction(this, args);
                if (args.Handled) return;
            }
            // Only Done is acted on here, by hiding the keyboard, whereas Android also moves focus
            // to the next or previous field for Next and Previous.
            if (actionCode == ImeAction.Done) InputMethodManager.Instance.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.None);
        }

        public override string ToString() => base.ToString() + " \"" + Text + "\"";

        // ---- nested ----

        public interface IOnEditorActionListener
        {
            bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        public sealed class BufferType : Java.Lang.Object
        {
            readonly string name;
            BufferType(string name) { this.name = name; }
            public static BufferType Normal { get; } = new BufferType("NORMAL");
            public static BufferType Spannable { get; } = new BufferType("SPANNABLE");
            public static BufferType Editable { get; } = new BufferType("EDITABLE");
            public override string ToString() => name;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        void Init()
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }

        public void SetSelection(int index) { SetSelection(index, index); }

        public void SetSelection(int start, int stop)
        {
            var len = Text.Length;
            if (start < 0 || start > len || stop < 0 || stop > len) throw new IndexOutOfBoundsException("setSpan (" + start + " ... " + stop + ") ends beyond length " + len);
            SelectionStart = start;
            SelectionEnd = stop;
        }

        public void SelectAll() => SetSelection(0, Text.Length);

        protected override void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            var len = text?.Length() ?? 0;
            if (SelectionStart > len || SelectionEnd > len || lengthBefore != lengthAfter) { SelectionStart = SelectionEnd = System.Math.Min(len, start + lengthAfter); }
        }

        /// <summary>Typing, as the host reports it: focus, then the text as the user's keyboard leaves it.</summary>
        public void Type(string text)
        {
            RequestFocus();
            EditableText.Append(text ?? "");
            SelectionStart = SelectionEnd = Text.Length;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;
        bool broadcasting;
        IOnCheckedChangeListener checkedListener;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { isChecked = attrs.Android("checked") == "true"; }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (broadcasting) return;
                broadcasting = true;
                try
                {
                    checkedListener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    OnCheckedChangedInternal(value);
                }
                finally { broadcasting = false; }
            }
        }

        internal virtual void OnCheckedChangedInternal(bool value) { }

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>A tap toggles, then runs the click listeners.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) { checkedListener = listener; }
        public ColorStateList ButtonTintList { get; set; }
        public Drawable ButtonDrawable { get; private set; }
        public void SetButtonDrawable(int resId) => ButtonDrawable = resId == 0 ? null : Resources.GetDrawableOrNull(resId);
        public void SetButtonDrawable(Drawable drawable) => ButtonDrawable = drawable;

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A radio button is checked by a tap, never unchecked by one.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }

        internal override void OnCheckedChangedInternal(bool value) { if (value && Parent is RadioGroup g) g.ChildChecked(this); }
    }

    /// <summary>As Android's: shows its android:textOn / android:textOff (the framework's "ON" / "OFF" when the layout
    /// names none) for its checked state.</summary>
    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { SyncText(); }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TextOn = AppResources.Resolve(attrs.Android("textOn")) ?? TextOn;
            TextOff = AppResources.Resolve(attrs.Android("textOff")) ?? TextOff;
            SyncText();
        }
        public ToggleButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string TextOn { get; set; } = "ON";
        public string TextOff { get; set; } = "OFF";
        void SyncText() => Text = Checked ? TextOn : TextOff;
        internal override void OnCheckedChangedInternal(bool value) => SyncText();
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
