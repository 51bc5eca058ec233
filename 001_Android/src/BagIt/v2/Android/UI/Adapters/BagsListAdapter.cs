/*
 * Binds scanned items into rows that all share one view type, one row layout and
 * SelectedRegularRowTemplate holders. Both fonts are fetched once in the constructor and reused on
 * every bind. Each bind sets the item image, hides vsc, then passes holder, item, fonts and
 * position to populateUnitItemRowViewHolder to fill the rest of the row.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
    public class BagsListAdapter : BindableGroupRecyclerAdapter
    {
        private readonly Typeface regularFont;
        private readonly Typeface boldFont;
        /// <summary>
        /// A null ItemsSource counts as an empty list, so no rows are shown instead of an
        /// exception.
        /// </summary>
        public override int ItemCount => (ItemsSource == null) ? 0 : ItemsSource.Count;
        public BagsListAdapter(Context context) : base(context, null)
        {
            regularFont = FontsManager.Instance.getTypeFace(context, false);
            boldFont = FontsManager.Instance.getTypeFace(context, true);
        }
        public override int GetItemViewType(int position)
        {
            return 1;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.scanned_item_row_unit_item, parent, false);

            return new SelectedRegularRowTemplate(itemView, null);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = ItemsSource[position];
            var selectedHolder = holder as SelectedRegularRowTemplate;
            setItemName(selectedHolder, item);
            // Locked products get a fixed drawable, and every other item has its image set by a
            // new ImageViewItemAssociator.
            if(item.type == ScannedItemType.LOCKED_PRODUCT)
            {
                selectedHolder.itemImage.SetImageResource(Resource.Drawable.OfflineMode);
            } else
            {
                new ImageViewItemAssociator().associate(selectedHolder.itemImage, item);
            }
            selectedHolder.vsc.Visibility = ViewStates.Gone;
            populateUnitItemRowViewHolder(selectedHolder, item, regularFont, boldFont, position);
        }
    }
}
