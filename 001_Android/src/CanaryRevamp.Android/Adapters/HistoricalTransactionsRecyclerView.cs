/*
 * A RecyclerView meant for XML layouts that sets itself up on construction. It creates its own
 * historical-transactions adapter from the context, lays rows out vertically in normal order, and
 * exposes the adapter.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.mivalin.android.core
{
	public class HistoricalTransactionsRecyclerView : RecyclerView
	{
		Context mContext;

		public HistoricalTransactionsRecyclerAdapter mAdapter { get; private set;}

		public HistoricalTransactionsRecyclerView(Context context, IAttributeSet attrs):base(context, attrs)
		{
			this.mContext = context;
			mAdapter = new HistoricalTransactionsRecyclerAdapter (context);
			this.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
			this.SetAdapter(mAdapter);
		}

	}

}
