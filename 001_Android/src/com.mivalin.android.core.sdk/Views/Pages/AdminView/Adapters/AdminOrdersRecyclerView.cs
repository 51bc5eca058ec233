/*
 * Lays out the admin order rows in a grid whose column count follows the view's measured width.
 * The constructor reads android:columnWidth from the layout attributes and installs a one-column
 * GridLayoutManager. OnMeasure then recomputes the span count from that width and adds the margin
 * decoration once. The owner must call SetAdapter to create and attach the
 * AdminOrdersListRecyclerAdapter, whose constructor needs the context to be an AdminOrderListView.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;

namespace com.mivalin.android.core
{
    public class AdminOrdersRecyclerView : RecyclerView
    {
        int columnWidth = -1;
        GridLayoutManager manager;
        bool didSetItemDecoration;
        public AdminOrdersListRecyclerAdapter mAdapter { get; private set; }

        public AdminOrdersRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            int[] attrsArray = {
                Android.Resource.Attribute.ColumnWidth
            };
            var array = context.ObtainStyledAttributes(attrs, attrsArray);
            // Stays -1 when the attribute is absent, which keeps the grid at one column.
            columnWidth = array.GetDimensionPixelSize(0, -1);
            array.Recycle();
            manager = new GridLayoutManager(context, 1);
            SetLayoutManager(manager);
        }

        public void SetAdapter()
        {
            mAdapter = new AdminOrdersListRecyclerAdapter(Context);
            HasFixedSize = true;
            SetAdapter(mAdapter);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            if (columnWidth > 0)
            {
                // Counts the whole columns that fit, with a minimum of one: 1080 px wide with 300
                // px columns gives 3, and 200 px wide gives 1.
                int spanCount = System.Math.Max(1, MeasuredWidth / columnWidth);
                manager.SpanCount = spanCount;
                setItemDecoration(spanCount);
            }
        }

        /// <summary>
        /// Only the first call adds the decoration, so it keeps the span count from the first
        /// measure. Later width changes do not update it.
        /// </summary>
        void setItemDecoration(int spanCount)
        {
            if (didSetItemDecoration)
                return;
            didSetItemDecoration = true;

            AddItemDecoration(new MarginItemDecoration(24, spanCount));
        }
    }
}
