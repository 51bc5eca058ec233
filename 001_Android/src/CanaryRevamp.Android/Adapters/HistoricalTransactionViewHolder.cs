/*
 * A row holder for one past transaction. It caches the date, amount, id and view-invoice button
 * views, and applies the shared font override to the date and id text. Clicks go to an optional
 * listener with the row's adapter position.
 */
using Android.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Android.Graphics;
using Android.App;

namespace com.mivalin.android.core
{
	internal class HistoricalTransactionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		protected IClickListener clickListener;

		internal TextView historicalTransactionDate;
		/// <summary>
		/// A currency-aware text view, filled through its Money property rather than Text.
		/// </summary>
		internal SmartCurrencyTextView historicalTransactionAmount;
		internal ImageView viewHistoricalTransactionBtn;
		internal TextView historicalTransactionId;

		public HistoricalTransactionViewHolder(View itemView, IClickListener listener) : base(itemView)
		{
			historicalTransactionDate = itemView.FindViewById<TextView> (Resource.Id.historicalTransactionDate);
			historicalTransactionAmount = itemView.FindViewById<SmartCurrencyTextView> (Resource.Id.historicalTransactionAmount);
			viewHistoricalTransactionBtn = itemView.FindViewById<ImageView> (Resource.Id.viewHistoricalTransactionBtn);
			historicalTransactionId = itemView.FindViewById<TextView> (Resource.Id.historicalTransactionId);

			// The amount view is not in this list, so its font is left as its own type sets it.
			List<View> views = new List<View> { historicalTransactionDate,historicalTransactionId};
			FontsManager.Instance.overrideFonts (views, false);
		}

		public void OnClick(View v)
		{
			// With no listener assigned, the click is ignored.
			if (this.clickListener != null)
				this.clickListener.OnClick(v, base.AdapterPosition);
		}

	}

}
