// Stand-in for the Android platform: Android.Graphics rectangles and points as plain values.
using System;

namespace Android.Graphics
{
    /// <summary>
    /// Equality here is by reference; Android's Rect compares the four sides.
    /// </summary>
    public class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        /// <summary>
        /// A null source throws here, while Android's Rect(Rect) gives an all-zero rectangle.
        /// </summary>
        public Rect(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom) { }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        /// <summary>
        /// Integer division rounds toward zero, where Android shifts right, and CenterY does the
        /// same: Left -3 with Right 0 gives -1 here and -2 on Android.
        /// </summary>
        public int CenterX() => (Left + Right) / 2;
        public int CenterY() => (Top + Bottom) / 2;
        public bool IsEmpty => Left >= Right || Top >= Bottom;
        public bool Contains(int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
        public bool Contains(Rect r) => Left < Right && Top < Bottom && Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void Set(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public void Offset(int dx, int dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
        public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
    }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        /// <summary>
        /// A null Rect throws here; Android's RectF(Rect) gives all zeros.
        /// </summary>
        public RectF(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom) { }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
        public float CenterX() => (Left + Right) / 2;
        public float CenterY() => (Top + Bottom) / 2;
        public bool Contains(float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
        public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public override string ToString() => $"RectF({Left}, {Top}, {Right}, {Bottom})";
    }

    public class Point : Java.Lang.Object
    {
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public int X { get; set; }
        public int Y { get; set; }
        public void Set(int x, int y) { X = x; Y = y; }
        public override string ToString() => $"Point({X}, {Y})";
    }

    public class Matrix : Java.Lang.Object
    {
        public Matrix() { }
        public float[] Values { get; } = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        public void Reset() { Array.Copy(new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }, Values, 9); }
        public bool PostScale(float sx, float sy) { for (int i = 0; i < 3; i++) { Values[i] *= sx; Values[3 + i] *= sy; } return true; }
        public bool PostTranslate(float dx, float dy) { for (int i = 0; i < 3; i++) { Values[i] += dx * Values[6 + i]; Values[3 + i] += dy * Values[6 + i]; } return true; }
    }

    public class Path : Java.Lang.Object
    {
        public Path() { }
        // The figure as the code built it: "M x y", "L x y", "Z".
        public System.Collections.Generic.List<string> Segments { get; } = new System.Collections.Generic.List<string>();
        public void MoveTo(float x, float y) => Segments.Add($"M {x} {y}");
        public void LineTo(float x, float y) => Segments.Add($"L {x} {y}");
        public void Close() => Segments.Add("Z");
        public void Reset() => Segments.Clear();
        public bool IsEmpty => Segments.Count == 0;
    }
}
