/*
 * Adapter that lists the items inside a bundle and picks a weighted or a fixed-quantity row layout
 * for each item. GetItemViewType maps each item's type to a RowTypes value, and OnCreateViewHolder
 * maps that value back to a layout and a holder. OnBindViewHolder is not overridden here, so
 * binding comes from BindableGroupRecyclerAdapter.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System.Collections.Generic;
using Android.Content;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class BundledItemsRecyclerViewAdapter : BindableGroupRecyclerAdapter
    {
        public BundledItemsRecyclerViewAdapter(Context context, List<ScannedItem> bundledItems) : base(context, null)
        {
            this.ItemsSource = bundledItems;
        }

        /// <summary>
        /// A null list gives zero rows instead of throwing.
        /// </summary>
        public override int ItemCount => ItemsSource?.Count ?? 0;

        public override int GetItemViewType(int position)
        {
            var item = ItemsSource[position];

            var rowtype = RowTypes.SELECTED_FIXED_QUANTITY_ITEM;
            // Only RegularWeighted items get the weighted row; every other type falls through to
            // the fixed-quantity row.
            switch (item.type)
            {
                case ScannedItemType.RegularWeighted:
                    rowtype = RowTypes.SELECTED_WEIGHTED_ITEM;
                    break;

                default:
                    rowtype = RowTypes.SELECTED_FIXED_QUANTITY_ITEM;
                    break;
            }
            return (int)rowtype;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var rowType = (RowTypes)viewType;

            View view;
            RecyclerView.ViewHolder holder;
            switch (rowType)
            {
                case RowTypes.SELECTED_WEIGHTED_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_weighted_item, parent, false);
                    holder = new SelectedWeightedRowTemplate(view);
                    break;
                case RowTypes.SELECTED_FIXED_QUANTITY_ITEM:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.scanned_item_row_fixed_qty_item, parent, false);
                    holder = new SelectedFixedQuantityRowTemplate(view);
                    break;
                // GetItemViewType only returns the two values handled above, so those types never
                // reach this branch.
                default:
                    return null;
            }

            return holder;
        }
    }
}
