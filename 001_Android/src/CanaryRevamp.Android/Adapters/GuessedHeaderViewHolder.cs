/*
 * A header row holder for the guessed-items list that caches the item name and separator views. It
 * passes clicks to an optional listener along with the row's adapter position.
 */
using System;
using Android.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;


namespace com.mivalin.android.core
{

	internal class GuessedHeaderViewHolder : HeaderViewHolder, View.IOnClickListener
	{

		protected IClickListener clickListener;

		internal View separatorView;
		internal TextView itemName;

		/// <summary>
		/// Layout resource id for this header row, exposed statically so the layout can be inflated
		/// without an instance.
		/// </summary>
		public static readonly Int32 layhoutResource = Resource.Layout.row_header_guessed_item;

		public GuessedHeaderViewHolder (View itemView, IClickListener listener) : base(itemView)
		{
			this.itemName = itemView.FindViewById<TextView> (Resource.Id.tvItemName);
			this.separatorView = itemView.FindViewById<View> (Resource.Id.separatorView);

			this.clickListener = listener;
		}

		public void OnClick(View v)
		{
			if (this.clickListener != null)
				this.clickListener.OnClick(v, base.AdapterPosition);
		}

	}

}
