/*
 * A row holder for a guessed item that caches the add/remove button, name, quantity and image
 * views. When a click arrives, it hands the clicked view and the row's current adapter position to
 * an optional listener.
 */
using System;
using Android.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{

	internal class GuessedItemViewHolder : RowViewHolder, View.IOnClickListener
	{

		protected IClickListener clickListener;

		internal ImageView addRemoveButton;
		internal TextView itemName;
		internal TextView itemQuantity;
		internal ImageView itemImage;

		/// <summary>
		/// Layout resource id for this item row, available before any holder exists.
		/// </summary>
		public static readonly Int32 layhoutResource = Resource.Layout.row_guessed_item;
		public GuessedItemViewHolder (View itemView, IClickListener listener) : base(itemView)
		{
			this.addRemoveButton = itemView.FindViewById<ImageView> (Resource.Id.addRemoveButton);
			this.itemName = itemView.FindViewById<TextView> (Resource.Id.tvItemName);
			this.itemQuantity = itemView.FindViewById<TextView> (Resource.Id.itemQuantity);
			this.itemImage = itemView.FindViewById<ImageView> (Resource.Id.itemImage);

			this.clickListener = listener;

		}

		public void OnClick(View v)
		{
			// Nothing happens without a listener; the position comes from the adapter at the
			// moment of the click.
			if (this.clickListener != null)
				this.clickListener.OnClick(v, base.AdapterPosition);
		}

	}

}
