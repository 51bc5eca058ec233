/*
 * Adapter that feeds a list of GuessedItem entries into RecommendedItemViewHolder rows, one row
 * per entry, in list order.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Shared;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
namespace com.mivalin.android.core
{
	public class RecommendedItemsPopupRecyclerAdapter : RecyclerView.Adapter
	{
		private List<GuessedItem> guessedItems;

		public RecommendedItemsPopupRecyclerAdapter(List<GuessedItem> guessedItems)
		{
			// The list is kept by reference, not copied.
			this.guessedItems = guessedItems;
		}

		public override int ItemCount
		{
			get
			{
				return guessedItems.Count;
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var item = guessedItems[position];
			// The cast relies on OnCreateViewHolder having created a RecommendedItemViewHolder.
			var viewHolder = holder as RecommendedItemViewHolder;

			viewHolder.SetItem(item);
		}

		/// <summary>
		/// Every row uses the same layout and holder type, so viewType is ignored.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var context = parent.Context;
			var itemView = LayoutInflater.From(context).Inflate(Resource.Layout.recommended_items_poup_row, parent, false);

			return new RecommendedItemViewHolder(itemView);
		}
	}
}
