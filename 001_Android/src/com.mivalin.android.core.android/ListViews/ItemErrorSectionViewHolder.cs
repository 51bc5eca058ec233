/*
 * Holds one error section in a list: a title, an instructions text and a nested vertical list of
 * item errors. initializeRecycler builds the nested list's adapter from the given errors and the
 * handle and remove callbacks.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core.ListViews
{
	public class ItemErrorSectionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		public TextView titleTextView;
		public SmartScalableTextView instructionsTextView;
		public RecyclerView recyclerView;

		private Action<ItemErrorDto, int> handleItem;
		private Action<ItemErrorDto, int> removeItem;

		public ItemErrorSectionViewHolder(View itemView) : base(itemView)
		{
			titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
			instructionsTextView = itemView.FindViewById<SmartScalableTextView>(Resource.Id.instructionsTextView);
			recyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.itemsRecyclerView);
			FontsManager.Instance.overrideFont(instructionsTextView, false);
			FontsManager.Instance.overrideFont(titleTextView, true);
		}

        /// <summary>
        /// Each call builds a new adapter and layout manager, replacing any earlier ones on the
        /// nested RecyclerView.
        /// </summary>
        public void initializeRecycler(
            List<ItemErrorDto> itemErrors,
            Action<ItemErrorDto, int> handleItem,
            Action<ItemErrorDto, int> removeItem
        ) {
            this.handleItem = handleItem;
            this.removeItem = removeItem;

            // The callbacks are handed to the item adapter, which invokes them with an error and
            // an int.
            ItemErrorAdapter itemErrosAdapter = new ItemErrorAdapter(itemErrors, handleItem, removeItem);
            LinearLayoutManager layoutManager = new LinearLayoutManager(ItemView.Context, LinearLayoutManager.Vertical, false);

            recyclerView.SetAdapter(itemErrosAdapter);
            recyclerView.SetLayoutManager(layoutManager);
        }

        public void OnClick(View v)
        {
        }
	}
}
