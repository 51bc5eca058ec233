/*
 * A mutable holder for six integer edges and sizes.
 */
namespace com.mivalin.android.core
{
    public class SmartFrame
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Arguments run left, right, top, bottom, width, height; width and height are stored as
        /// given, not derived from the edges.
        /// </summary>
        public SmartFrame(int left, int right, int top, int bottom, int width, int height)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
            this.Width = width;
            this.Height = height;
        }
    }
}
