/*
 * RecyclerView that hands its measured height to its ValidationOverrideReasonsRecyclerViewAdapter
 * after each measure pass, so the adapter can fit row heights to that space.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Support.V7.Widget;
using Android.Views;

namespace com.mivalin.android.core
{
    public class ValidationOverrideReasonsRecycler : RecyclerView
    {
        public ValidationOverrideReasonsRecyclerViewAdapter mAdapter { get; private set; }

        public ValidationOverrideReasonsRecycler(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void SetAdapter(Adapter adapter)
        {
            base.SetAdapter(adapter);
            // This is a direct cast, so an adapter of any other type throws here, and OnMeasure
            // needs this set before the first measure.
            mAdapter = (ValidationOverrideReasonsRecyclerViewAdapter)adapter;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            mAdapter.calculateCellHeight(View.MeasureSpec.GetSize(heightMeasureSpec));
        }
    }
}
