/*
 * Replaces the divider pass of a RecyclerView decoration. The theme's list-divider drawable is
 * read once in the constructor, then painted along the bottom edge of each attached child, reusing
 * one Rect on every draw.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using System;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Takes DividerItemDecoration and allows excluding the last line from decoration drawing
    /// </summary>
    public class FooterlessDividerItemDecoration : DividerItemDecoration
    {
        private static readonly int[] ATTRS = new int[] { global::Android.Resource.Attribute.ListDivider };

        private Android.Graphics.Drawables.Drawable divider;
        private Rect bounds = new Android.Graphics.Rect();

        public FooterlessDividerItemDecoration(Android.Content.Context context) : this(context, DividerItemDecoration.VERTICAL)
        { }

        public FooterlessDividerItemDecoration(Android.Content.Context context, int orientation) : base(context, orientation)
        {
            // Reads the platform listDivider attribute from the context's theme; index 0 matches
            // the single entry in ATTRS.
            Android.Content.Res.TypedArray styledAttributes = context.ObtainStyledAttributes(ATTRS);
            divider = styledAttributes.GetDrawable(0);
        }

        public override void OnDraw(Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;

            // With N attached children the loop covers indices 0 to N-2. For 5 children it draws 4
            // dividers; for 0 or 1 children it draws none. The skipped child is the last one on
            // screen, not necessarily the adapter's last item.
            int childCount = parent.ChildCount - 1; //for not drawing divider after last line
            for (int i = 0; i < childCount; i++)
            {
                Android.Views.View child = parent.GetChildAt(i);
                parent.GetDecoratedBoundsWithMargins(child, bounds);
                // Adding TranslationY keeps the divider with its child while the child animates.
                // The divider sits inside the bottom of the decorated bounds, ending at their
                // bottom edge.
                int bottom = bounds.Bottom + (int)Math.Round(child.TranslationY);
                int top = bottom - divider.IntrinsicHeight;
                divider.SetBounds(left, top, right, bottom);
                divider.Draw(canvas);
            }
        }
    }
}
