/*
 * A RecyclerView built from XML that creates its own payment-options adapter and lays rows out in
 * a vertical, non-reversed list. It exposes that adapter read-only to callers.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.mivalin.android.core
{
	public class PaymentOptionsRecyclerView : RecyclerView
	{
		Context mContext;

		public PaymentOptionsRecyclerAdapter mAdapter { get; private set;}

		public PaymentOptionsRecyclerView(Context context, IAttributeSet attrs):base(context, attrs)
		{
			this.mContext = context;
			mAdapter = new PaymentOptionsRecyclerAdapter (context);
			this.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
			this.SetAdapter(mAdapter);
		}

	}

}
