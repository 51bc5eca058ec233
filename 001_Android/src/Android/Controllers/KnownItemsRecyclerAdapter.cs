/*
 * Lists known shopping bags, one row each with quantity, description, image and plus/minus
 * buttons. Binding and clicks call buttonsDelegate, so it must be set before rows bind. Plus calls
 * Add and minus calls Delete, each with null as the second argument.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
	public class KnownItemsRecyclerAdapter : RecyclerView.Adapter
    {

        public IKnownItemsButtonsDelegate buttonsDelegate;

        private List<ScannedShoppingBag> _shoppingBags;
        public List<ScannedShoppingBag> shoppingBags
        {
            get
            {
                return _shoppingBags;
            }
            set
            {
                // Only assigning a new list redraws everything; changes made inside the same list
                // instance do not notify.
                _shoppingBags = value;
                this.NotifyDataSetChanged();
            }
        }

        public KnownItemsRecyclerAdapter()
            : base()
        {
        }

        public override int ItemCount
        {
            get
            {
                return shoppingBags?.Count ?? 0;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.known_items_row, parent, false);
            return new KnownItemsViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = shoppingBags[position];
            KnownItemsViewHolder viewHolder = holder as KnownItemsViewHolder;
            viewHolder.itemQuantity.Text = item.quantity.ToString();
            viewHolder.itemTitle.Text = item.description;
            // The delegate decides whether the row gets the changed style.
            viewHolder.quantityChanged = buttonsDelegate.checkIfBagQuantityChanged(item);
            new ImageViewItemAssociator().associate(viewHolder.image, item);
            // Each bind replaces the listeners left on a recycled row, and each captures the bag
            // at this position.
            viewHolder.addButton.SetOnClickListener(new OnClickListener(() =>
            {
                buttonsDelegate.Add(item, null);
            }));

            viewHolder.removeButton.SetOnClickListener(new OnClickListener(() =>
            {
                buttonsDelegate.Delete(item, null);
            }));

        }
    }
}
