// Stand-in for the Android platform: the layout containers and simple widgets (frame, linear, relative, scroll,
// radio group, image, progress/seek/rating bars).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
        AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14,
        CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21,
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Foreground { get; set; }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs.Android("orientation") == "vertical") Orientation = Orientation.Vertical;
        }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Orientation Orientation { get; set; }
        public float WeightSum { get; set; } = -1f;
        public GravityFlags Gravity { get; private set; }
        public virtual void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        /// <summary>
        /// Replaces the whole gravity, as SetGravity does. Android's SetHorizontalGravity changes
        /// only the horizontal bits and keeps the vertical ones, and its SetVerticalGravity
        /// likewise keeps the horizontal ones.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags gravity) { Gravity = gravity; }
        public void SetVerticalGravity(GravityFlags gravity) { Gravity = gravity; }
        public bool BaselineAligned { get; set; }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Only the base measurement runs, so children are not measured here and Weight and
            // WeightSum play no part. Android's LinearLayout measures each child and shares the
            // leftover space by weight.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>Children one after the other (down or across).</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int x = PaddingLeft, y = PaddingTop;
            foreach (var child in Children)
            {
                if (child.Visibility == ViewStates.Gone) continue;
                var lp = child.LayoutParameters as MarginLayoutParams;
                if (Orientation == Orientation.Vertical)
                {
                    y += lp?.TopMargin ?? 0;
                    // A WrapContent child gets the larger of its minimum height and 48 pixels, and
                    // a child laid out across is treated the same way for width. Android's
                    // LinearLayout places every child at its measured size.
                    var h = child.LayoutParameters?.Height == ViewGroup.LayoutParams.WrapContent ? System.Math.Max(child.MinimumHeight, 48) : child.MeasuredHeight;
                    child.Layout(x, y, x + child.MeasuredWidth, y + h);
                    y += h + (lp?.BottomMargin ?? 0);
                }
                else
                {
                    x += lp?.LeftMargin ?? 0;
                    var w = child.LayoutParameters?.Width == ViewGroup.LayoutParams.WrapContent ? System.Math.Max(child.MinimumWidth, 48) : child.MeasuredWidth;
                    child.Layout(x, y, x + w, y + child.MeasuredHeight);
                    x += w + (lp?.RightMargin ?? 0);
                }
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs.Android("layout_weight") is string w && float.TryParse(w, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f)) Weight = f;
            }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public GravityFlags Gravity { get; private set; }
        public virtual void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule([GeneratedEnum] LayoutRules verb) => rules[verb] = -1;
            public void AddRule([GeneratedEnum] LayoutRules verb, int subject) => rules[verb] = subject;
            public void RemoveRule([GeneratedEnum] LayoutRules verb) => rules.Remove(verb);
            public int[] GetRules()
            {
                var all = new int[22];
                foreach (var r in rules) all[(int)r.Key] = r.Value;
                return all;
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Jumps at once and always returns true, whereas Android's ScrollView animates the scroll
        /// to the content's edge.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) { ScrollTo(0, direction == FocusSearchDirection.Down ? int.MaxValue : 0); return true; }
        /// <summary>
        /// Moves at once with no animation, unlike Android's.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public bool FillViewport { get; set; }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Space(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioGroup : LinearLayout
    {
        IOnCheckedChangeListener listener;
        bool protecting;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs.Android("orientation") != "horizontal") Orientation = Orientation.Vertical;
            if (attrs.Android("checkedButton") is string id) CheckedRadioButtonId = AppResources.ReferenceId(id);
        }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) { listener = l; }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (child is RadioButton rb && rb.Checked) ChildChecked(rb);
            else if (child is RadioButton rb2 && rb2.Id == CheckedRadioButtonId && CheckedRadioButtonId != -1) { protecting = true; rb2.Checked = true; protecting = false; }
        }

        public void Check(int id)
        {
            if (id != -1 && id == CheckedRadioButtonId) return;
            if (id == -1) { ClearCheck(); return; }
            if (FindViewById(id) is RadioButton rb) rb.Checked = true;
            else SetChecked(id);
        }

        public void ClearCheck()
        {
            protecting = true;
            foreach (var c in Children) if (c is RadioButton rb) rb.Checked = false;
            protecting = false;
            SetChecked(-1);
        }

        internal void ChildChecked(RadioButton button)
        {
            if (protecting) return;
            protecting = true;
            foreach (var c in Children) if (c is RadioButton rb && rb != button) rb.Checked = false;
            protecting = false;
            SetChecked(button.Id);
        }

        void SetChecked(int id)
        {
            if (CheckedRadioButtonId == id) return;
            CheckedRadioButtonId = id;
            listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs.Android("src") is string src)
            {
                var id = AppResources.ReferenceId(src);
                if (id != 0) { ImageResourceId = id; Drawable = Resources.GetDrawableOrNull(id); }
            }
        }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        public int ImageResourceId { get; private set; }
        public Bitmap ImageBitmap { get; private set; }
        public ColorFilter ColorFilter { get; private set; }
        /// <summary>
        /// Null until SetScaleType is called, whereas Android's ImageView reports FitCenter by
        /// default.
        /// </summary>
        public ScaleType ScaleType { get; private set; }
        public ColorStateList ImageTintList { get; set; }
        public bool AdjustViewBounds { get; set; }

        public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResourceId = 0; ImageBitmap = (drawable as BitmapDrawable)?.Bitmap; }
        public virtual void SetImageResource(int resId) { ImageResourceId = resId; Drawable = resId == 0 ? null : Resources.GetDrawableOrNull(resId); ImageBitmap = null; }
        public virtual void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; Drawable = bm == null ? null : new BitmapDrawable(bm); ImageResourceId = 0; }
        /// <summary>
        /// Clears the drawable and loads nothing from the URI, whereas Android's decodes the image
        /// at the URI into the view.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) { Drawable = null; }
        public void SetColorFilter(Color color) { ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop); }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = new PorterDuffColorFilter(color, mode); }
        public void SetColorFilter(ColorFilter cf) { ColorFilter = cf; }
        public void ClearColorFilter() { ColorFilter = null; }
        public void SetScaleType(ScaleType scaleType) { ScaleType = scaleType; }
    }

    public sealed class ScaleType : Java.Lang.Object
    {
        readonly string name;
        ScaleType(string name) { this.name = name; }
        public static ScaleType Center { get; } = new ScaleType("CENTER");
        public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
        public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");
        public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
        public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
        public override string ToString() => name;
    }

    public class ImageButton : ImageView
    {
        // Without a background of its own it has the theme's button background (a state list), as on a phone.
        public ImageButton(Context context) : base(context) { Clickable = true; DefaultBackground(); }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; DefaultBackground(); }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; DefaultBackground(); }
        void DefaultBackground() { if (Background == null) Background = new Android.Graphics.Drawables.StateListDrawable(); }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs.Android("max") is string max && int.TryParse(max, out var m)) Max = m;
            if (attrs.Android("progress") is string p && int.TryParse(p, out var v)) progress = v;
            Indeterminate = attrs.Android("indeterminate") == "true";
        }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Lowering Max leaves a larger Progress unchanged here, whereas Android's setMax clamps
        /// the progress down to the new maximum.
        /// </summary>
        public virtual int Max { get; set; } = 100;
        public virtual int Progress
        {
            get => progress;
            set
            {
                // The value is stored and reported even while Indeterminate is true, whereas
                // Android ignores setProgress in indeterminate mode.
                var v = System.Math.Max(0, System.Math.Min(Max, value));
                if (v == progress) return;
                progress = v;
                OnProgressChangedInternal(v, false);
            }
        }
        internal virtual void OnProgressChangedInternal(int value, bool fromUser) { }
        public bool Indeterminate { get; set; }
        public Drawable IndeterminateDrawable { get; set; } = new ColorDrawable();
        public Drawable ProgressDrawable { get; set; } = new ColorDrawable();
        public ColorStateList ProgressTintList { get; set; }
        public ColorStateList IndeterminateTintList { get; set; }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Thumb { get; set; }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        internal override void OnProgressChangedInternal(int value, bool fromUser) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));

        /// <summary>The user dragging the thumb to a value.</summary>
        public void Drag(int value)
        {
            var v = System.Math.Max(0, System.Math.Min(Max, value));
            if (v == Progress) return;
            base.Progress = v;
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class RatingBar : AbsSeekBar
    {
        float rating;
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs.Android("numStars") is string n && int.TryParse(n, out var stars)) NumStars = stars;
            if (attrs.Android("rating") is string r && float.TryParse(r, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v)) rating = v;
        }
        protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public bool IsIndicator { get; set; }

        public float Rating
        {
            get => rating;
            set
            {
                // Clamped to 0..NumStars but not snapped to StepSize as Android's is. With a 0.5
                // step, 3.3 stays 3.3 here, where Android gives 3.5.
                var v = System.Math.Max(0, System.Math.Min(NumStars, value));
                if (v == rating) return;
                rating = v;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, v, false));
            }
        }

        /// <summary>The user tapping a star.</summary>
        public void Rate(float value)
        {
            var v = System.Math.Max(0, System.Math.Min(NumStars, value));
            rating = v;
            RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, v, true));
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }
}
