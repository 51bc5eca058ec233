/*
 * Shows a list of item errors with one OnlineItemErrorRowViewHolder per entry. The handle and
 * remove callbacks given to the constructor are passed to every row holder it creates.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
	public class ItemErrorAdapter : RecyclerView.Adapter
	{
        private List<ItemErrorDto> itemErrors;
        private Action<ItemErrorDto, int> handleItem;
        private Action<ItemErrorDto, int> removeItem;

        public ItemErrorAdapter(List<ItemErrorDto> itemErrors, Action<ItemErrorDto, int> handleItem, Action<ItemErrorDto, int> removeItem ) : base()
		{
            this.handleItem = handleItem;
            this.itemErrors = itemErrors;
            this.removeItem = removeItem;
        }

		public override int ItemCount
		{
            // A null list counts as empty, so no rows are bound.
            get { return itemErrors?.Count ?? 0; }
		}

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
            // RecyclerView only passes holders made by OnCreateViewHolder, so the cast gets the
            // row type.
            OnlineItemErrorRowViewHolder viewHolder = holder as OnlineItemErrorRowViewHolder;
            viewHolder.bind(itemErrors[position]);
        }

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View view = LayoutInflater.From (parent.Context).Inflate (OnlineItemErrorRowViewHolder.layoutResource, parent, false);
            return new OnlineItemErrorRowViewHolder(view, handleItem, removeItem);
		}
	}
}
