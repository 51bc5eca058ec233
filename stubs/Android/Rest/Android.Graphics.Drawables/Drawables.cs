// Stand-in for the Android platform: Android.Graphics.Drawables as plain values (colours, bounds, states).
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables.Shapes;
using Android.Views;

namespace Android.Graphics.Drawables
{
    public enum ClipDrawableOrientation { Horizontal = 1, Vertical = 2 }

    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable() { }

        public Rect Bounds { get; set; } = new Rect();
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int Alpha { get; set; } = 255;
        public int[] State { get; private set; } = new int[0];
        public ColorFilter ColorFilter { get; private set; }
        // Name of the drawable resource it was loaded from, if any.
        public string ResourceName { get; set; }

        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Rect(left, top, right, bottom); }
        public void SetBounds(Rect bounds) { Bounds = new Rect(bounds); }
        public virtual void Draw(Canvas canvas) { }
        public void SetColorFilter(int color, PorterDuff.Mode mode) { ColorFilter = new PorterDuffColorFilter(new Color(color), mode); }
        public virtual void SetColorFilter(ColorFilter colorFilter) { ColorFilter = colorFilter; }
        public virtual bool SetState(int[] stateSet) { State = stateSet ?? new int[0]; return true; }
        public virtual ConstantState GetConstantState() => new CopyState(this);
        // Each resource load gives a drawable of its own, so there is no shared state to copy.
        public Drawable Mutate() => this;

        public abstract class ConstantState : Java.Lang.Object
        {
            public abstract Drawable NewDrawable();
            public virtual Drawable NewDrawable(Android.Content.Res.Resources res) => NewDrawable();
        }

        sealed class CopyState : ConstantState
        {
            readonly Drawable source;
            public CopyState(Drawable source) { this.source = source; }
            public override Drawable NewDrawable()
            {
                var d = (Drawable)source.MemberwiseClone();
                d.Bounds = new Rect(source.Bounds);
                return d;
            }
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        /// <summary>
        /// Setting alpha overwrites the colour's alpha here; Android scales the base colour's alpha
        /// by it, so 128 on a colour of alpha 128 gives about 64 there.
        /// </summary>
        public override int Alpha { get => Color.A; set { var c = Color; c.A = (byte)value; Color = c; } }
        public override void Draw(Canvas canvas) => canvas?.DrawColor(Color);
        public override string ToString() => $"ColorDrawable({Color})";
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }

        public Orientation GradientOrientation { get; }
        public int[] Colors { get; private set; }
        public Color? FillColor { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public float CornerRadius { get; private set; }

        public void SetColor(int argb) { FillColor = new Color(argb); }
        public void SetStroke(int width, int color) { StrokeWidth = width; StrokeColor = new Color(color); }
        /// <summary>
        /// Dash width and gap are ignored, so the stroke stays solid.
        /// </summary>
        public void SetStroke(int width, int color, float dashWidth, float dashGap) => SetStroke(width, color);
        public void SetCornerRadius(float radius) { CornerRadius = radius; }
        /// <summary>
        /// Only the solid fill is drawn here; unlike Android, the gradient colours, stroke and
        /// corner radius are not.
        /// </summary>
        public override void Draw(Canvas canvas) { if (FillColor.HasValue) canvas?.DrawRect(Bounds, new Paint { Color = FillColor.Value }); }

        public sealed class Orientation : Java.Lang.Object
        {
            readonly string name;
            Orientation(string name) { this.name = name; }
            public static Orientation TopBottom { get; } = new Orientation("TOP_BOTTOM");
            public static Orientation LeftRight { get; } = new Orientation("LEFT_RIGHT");
            public static Orientation BottomTop { get; } = new Orientation("BOTTOM_TOP");
            public static Orientation RightLeft { get; } = new Orientation("RIGHT_LEFT");
            public override string ToString() => name;
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        /// <summary>
        /// The resources argument is ignored, so no density scaling is set up as Android does.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        /// <summary>
        /// The bitmap is drawn at its own size from the top-left of the bounds; Android scales it
        /// to fill them.
        /// </summary>
        public override void Draw(Canvas canvas) { if (Bitmap != null) canvas?.DrawBitmap(Bitmap, Bounds.Left, Bounds.Top, null); }
    }

    public abstract class DrawableWrapper : Drawable
    {
        protected DrawableWrapper(Drawable drawable) { Drawable = drawable; }
        public Drawable Drawable { get; set; }
        public override int IntrinsicWidth => Drawable?.IntrinsicWidth ?? -1;
        public override int IntrinsicHeight => Drawable?.IntrinsicHeight ?? -1;
    }

    public class ClipDrawable : DrawableWrapper
    {
        public ClipDrawable(Drawable drawable, GravityFlags gravity, ClipDrawableOrientation orientation) : base(drawable)
        {
            Gravity = gravity; Orientation = orientation;
        }
        public GravityFlags Gravity { get; }
        public ClipDrawableOrientation Orientation { get; }
    }

    public class DrawableContainer : Drawable
    {
        public Drawable Current { get; protected set; }
        public override void Draw(Canvas canvas) => Current?.Draw(canvas);
    }

    public class StateListDrawable : DrawableContainer
    {
        readonly List<KeyValuePair<int[], Drawable>> states = new List<KeyValuePair<int[], Drawable>>();

        public StateListDrawable() { }


        public void AddState(int[] stateSet, Drawable drawable)
        {
            states.Add(new KeyValuePair<int[], Drawable>(stateSet ?? new int[0], drawable));
            if (Current == null) SetState(State);
        }

        // The first entry whose required states (positive ids) are all set and whose excluded states (negative ids) are not.
        public override bool SetState(int[] stateSet)
        {
            base.SetState(stateSet);
            var set = new HashSet<int>(State);
            foreach (var entry in states)
            {
                bool match = true;
                foreach (var s in entry.Key)
                    if (s > 0 ? !set.Contains(s) : set.Contains(-s)) { match = false; break; }
                if (match) { Current = entry.Value; return true; }
            }
            Current = null;
            return true;
        }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable() { }
        public ShapeDrawable(Shape shape) { Shape = shape; }
        public Shape Shape { get; set; }
        public Paint Paint { get; } = new Paint();
        /// <summary>
        /// A plain rectangle is drawn whatever the shape; Android has the shape draw itself.
        /// </summary>
        public override void Draw(Canvas canvas) => canvas?.DrawRect(Bounds, Paint);
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
        public abstract void Draw(Canvas canvas, Paint paint);
    }

    public class RectShape : Shape
    {
        public RectShape() { }
        /// <summary>
        /// Empty here; Android's RectShape fills its rectangle with the paint.
        /// </summary>
        public override void Draw(Canvas canvas, Paint paint) { }
    }
}
