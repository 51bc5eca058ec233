/*
 * A row view holder for an admin order list. The constructor looks up the row's child views once
 * and keeps them in fields for the adapter to fill. It makes the whole row clickable and applies
 * the shared font override to the row's text views. A click reaches the injected listener together
 * with the row's current adapter position.
 */
using Android.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Android.Support.V7.Widget;
using System.Collections.Generic;

namespace com.mivalin.android.core
{
	internal class AdminOrderListViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{

		protected IClickListener clickListener;

		internal View rootLayout;
		internal ProgressBar progressBar;
		internal TextView vscTv;
		internal View qtyLayout;
		internal TextView tvItemName;
        internal TextView tvQuantity;
        internal ImageView ivItemImage2;
        internal TextView avgWeightTv;
        internal TextView stdTv;

		public AdminOrderListViewHolder(View itemView, IClickListener listener) : base(itemView)
		{
			this.clickListener = listener;

			rootLayout = itemView.FindViewById (Resource.Id.rootLayout);
			progressBar = itemView.FindViewById<ProgressBar> (Resource.Id.progressBar);
			vscTv = itemView.FindViewById<TextView> (Resource.Id.vscTv);
			qtyLayout = itemView.FindViewById (Resource.Id.qtylayout);
			tvItemName = itemView.FindViewById<TextView> (Resource.Id.tvItemName);
			tvQuantity = itemView.FindViewById<TextView>(Resource.Id.tvQuantity);
		    ivItemImage2 = itemView.FindViewById<ImageView> (Resource.Id.ivItemImage2);
		    avgWeightTv = itemView.FindViewById<TextView>(Resource.Id.avgWeightTv);
		    stdTv = itemView.FindViewById<TextView>(Resource.Id.stdTv);

			// Only the root layout is registered, so taps on any child bubble up to one handler; a
			// missing rootLayout id would make this throw.
			rootLayout.SetOnClickListener (this);

			// The progress bar, quantity layout and image are left out because only text views
			// here take the font override.
			List<View> views = new List<View> { vscTv,tvItemName,tvQuantity,avgWeightTv,stdTv};
			FontsManager.Instance.overrideFonts (views, false);
		}

		public void OnClick(View v)
		{
			// A null listener makes clicks a no-op; AdapterPosition is read at click time, so it
			// reflects the row's current place.
			if (this.clickListener != null)
				this.clickListener.OnClick(v, base.AdapterPosition);
		}

	}

}
