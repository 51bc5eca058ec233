// Stand-in for the Android platform: Android.Graphics Bitmap (width, height and ARGB pixels), BitmapFactory and Canvas.
using System;
using System.IO;
using System.Linq;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        int[] pixels;

        Bitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("width and height must be > 0");
            Width = width; Height = height; BitmapConfig = config ?? Config.Argb8888;
            pixels = new int[width * height];
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public Config BitmapConfig { get; }
        public bool IsRecycled { get; private set; }
        // The encoded image this bitmap was decoded from, if any.
        public byte[] EncodedData { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);

        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            var b = new Bitmap(width, height, config);
            // Too few colors leave the rest of the pixels at zero; Android throws when the array
            // is shorter than width times height.
            Array.Copy(colors, b.pixels, Math.Min(colors.Length, b.pixels.Length));
            return b;
        }

        public static Bitmap CreateBitmap(Bitmap source) => CreateBitmap(source, 0, 0, source.Width, source.Height);

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            var b = new Bitmap(width, height, source.BitmapConfig);
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    b.pixels[j * width + i] = source.GetPixel(x + i, y + j);
            return b;
        }

        public int GetPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height) throw new ArgumentException("x and y must be inside the bitmap");
            return pixels[y * Width + x];
        }

        public void SetPixel(int x, int y, int color)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height) throw new ArgumentException("x and y must be inside the bitmap");
            pixels[y * Width + x] = color;
        }


        internal void FillRect(int left, int top, int right, int bottom, int color)
        {
            for (int y = Math.Max(0, top); y < Math.Min(Height, bottom); y++)
                for (int x = Math.Max(0, left); x < Math.Min(Width, right); x++)
                    pixels[y * Width + x] = color;
        }

        /// <summary>
        /// Only sets the flag, so pixels stay readable, whereas Android throws on reading a
        /// recycled bitmap.
        /// </summary>
        public void Recycle() { IsRecycled = true; }

        internal static Bitmap Decoded(int width, int height, byte[] data) => new Bitmap(width, height, Config.Argb8888) { EncodedData = data };

        public override string ToString() => $"Bitmap({Width}x{Height})";

        public sealed class Config : Java.Lang.Object
        {
            readonly string name;
            Config(string name) { this.name = name; }
            public static Config Argb4444 { get; } = new Config("ARGB_4444");
            public static Config Argb8888 { get; } = new Config("ARGB_8888");
            public override string ToString() => name;
        }

    }

    public static class BitmapFactory
    {
        // Reads the size from a PNG, GIF or JPEG header; the pixels are not decoded. Returns null when the bytes are no image.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length < 10) return null;
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            // Other formats such as WebP or BMP give null here; Android decodes them.
            if (TryReadSize(bytes, out var w, out var h)) return Bitmap.Decoded(w, h, bytes);
            return null;
        }


        static bool TryReadSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return w > 0 && h > 0;
            }
            if (b.Length >= 10 && b[0] == (byte)'G' && b[1] == (byte)'I' && b[2] == (byte)'F')
            {
                w = b[6] | (b[7] << 8); h = b[8] | (b[9] << 8);
                return w > 0 && h > 0;
            }
            if (b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int marker = b[i + 1];
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (b[i + 5] << 8) | b[i + 6]; w = (b[i + 7] << 8) | b[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        readonly int width, height;

        public Canvas() { }
        public Canvas(Bitmap bitmap) { Bitmap = bitmap; width = bitmap?.Width ?? 0; height = bitmap?.Height ?? 0; }

        public Bitmap Bitmap { get; private set; }
        public int Width => Bitmap?.Width ?? width;
        public int Height => Bitmap?.Height ?? height;


        // Filled rectangles and bitmaps are painted into the bitmap; other shapes are not rasterised.
        public void DrawColor(Color color) => Bitmap?.FillRect(0, 0, Width, Height, color.ToArgb());
        /// <summary>
        /// The mode is ignored, and the colour replaces the pixels; Android blends with the given
        /// mode, or source-over without one, so translucent colours mix.
        /// </summary>
        public void DrawColor(Color color, PorterDuff.Mode mode) => DrawColor(color);
        /// <summary>
        /// Fills whatever the paint's style; Android draws only the outline for a stroke paint.
        /// </summary>
        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
            if (Bitmap == null) drawn.Add(new Drawn { Rect = new RectF(left, top, right, bottom) });
            Bitmap?.FillRect((int)left, (int)top, (int)System.Math.Ceiling(right), (int)System.Math.Ceiling(bottom), paint.Color.ToArgb());
        }
        public void DrawRect(Rect r, Paint paint) => DrawRect(r.Left, r.Top, r.Right, r.Bottom, paint);
        public void DrawRect(RectF r, Paint paint) => DrawRect(r.Left, r.Top, r.Right, r.Bottom, paint);

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            if (Bitmap == null || bitmap == null) return;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    int tx = (int)left + x, ty = (int)top + y;
                    // Pixels are copied without blending or the paint's alpha; Android composites
                    // the source over the destination.
                    if (tx >= 0 && ty >= 0 && tx < Bitmap.Width && ty < Bitmap.Height) Bitmap.SetPixel(tx, ty, bitmap.GetPixel(x, y));
                }
        }

        /// <summary>
        /// The source rectangle and scaling are ignored, so the whole bitmap is copied at the
        /// top-left of dst, while Android scales src into dst.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) => DrawBitmap(bitmap, dst?.Left ?? 0, dst?.Top ?? 0, paint);
        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) => DrawBitmap(bitmap, 0, 0, paint);
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawPath(Path path, Paint paint) { }
        public void DrawText(string text, float x, float y, Paint paint)
        {
            // on the screen's canvas, a text goes with the last rectangle drawn across its middle
            float middle = paint.TextAlign == Paint.Align.Center ? x : x + (paint.TextAlign == Paint.Align.Right ? -1 : 1) * paint.MeasureText(text) / 2;
            var under = drawn.LastOrDefault(d => middle >= d.Rect.Left && middle < d.Rect.Right);
            if (under != null) under.Text = (under.Text + " " + text).Trim();
        }
        public void DrawText(string text, int start, int end, float x, float y, Paint paint) => DrawText(text.Substring(start, end - start), x, y, paint);

        // A canvas without a bitmap stands for the screen: it keeps the filled rectangles drawn on it, each with the
        // texts drawn inside it, so the host can show (and tap) what the app drew, e.g. the buttons under a swiped row.
        readonly System.Collections.Generic.List<Drawn> drawn = new System.Collections.Generic.List<Drawn>();
        public System.Collections.Generic.IReadOnlyList<Drawn> DrawnRects => drawn;

        public sealed class Drawn
        {
            public RectF Rect { get; internal set; }
            public string Text { get; internal set; } = "";
        }

        int saveCount = 1;
        public int Save() => saveCount++;
        public void Scale(float sx, float sy) { }
        public bool ClipRect(Rect rect) => true;
        public bool ClipRect(RectF rect) => true;
        public bool ClipRect(float left, float top, float right, float bottom) => true;
        public bool ClipRect(int left, int top, int right, int bottom) => true;
    }
}
