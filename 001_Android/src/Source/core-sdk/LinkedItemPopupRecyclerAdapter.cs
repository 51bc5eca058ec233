/*
 * Binds a list of linked items to rows of a popup list. Each row shows the item's image and
 * description and forwards taps to the listener given at construction.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
	public class LinkedItemPopupRecyclerAdapter : RecyclerView.Adapter
	{
		List<LinkedItem> items;
		IClickListener onItemSelected;

		public LinkedItemPopupRecyclerAdapter(List<LinkedItem> items, IClickListener onItemSelected = null)
		{
			this.items = items;
			this.onItemSelected = onItemSelected;
		}

		/// <summary>
		/// A null list counts as empty, so the recycler shows no rows instead of failing.
		/// </summary>
		public override int ItemCount => items?.Count ?? 0;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			LinkedItem linkedItem = items[position];
			// The cast holds because OnCreateViewHolder only ever creates LinkedItemViewHolder
			// instances. The extension delegate is optional and is skipped when none is
			// registered.
			LinkedItemViewHolder linkedItemViewHolder = holder as LinkedItemViewHolder;

			new ImageViewItemAssociator().associate(linkedItemViewHolder.itemImageView, linkedItem);
			linkedItemViewHolder.itemNameTextView.Text = linkedItem.description;

			SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>()?.Initilize(linkedItemViewHolder, items[position]);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.popup_linked_item_row, parent, false);
			LinkedItemViewHolder viewHolder = new LinkedItemViewHolder(itemView, onItemSelected);
			return viewHolder;
		}
	}
}
