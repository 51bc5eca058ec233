/*
 * Sets RecyclerView item offsets for a grid: every item gets bottom space, items in the first row
 * also get top space, and right space is added only when there is more than one column.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace com.mivalin.android.core
{
    public class MarginItemDecoration : RecyclerView.ItemDecoration
    {
        private int space;
        private int columns;

        public MarginItemDecoration(int space, int columns)
        {
            this.space = space;
            this.columns = columns;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);

			// Positions below the column count form the first row, e.g. with 3 columns positions 0
			// to 2 get top space.
			if (position < columns)
			{
				outRect.Top = space;
			}
            if (columns > 1)
            {
                outRect.Right = space;
            }
			outRect.Bottom = space;
        }
    }
}
