/*
 * Feeds a RecyclerView with rows built from either a list of scanned items or a list of scanned
 * shopping bags, whichever constructor was used. Each row inflates the interventionBaseCell layout
 * into an InterventionItemViewHolder. Binding then fills the title through ItemNameConverter, a
 * localized quantity subtitle, and an icon through ImageViewItemAssociator. The items list takes
 * precedence: when it is non-null, bags are ignored for both binding and counting.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core
{
    public class InterventionItemAdapter : RecyclerView.Adapter
    {
        public List<ScannedItem> items;
        public List<ScannedShoppingBag> bags;

        public InterventionItemAdapter(List<ScannedItem> items)
        {
            this.items = items;
        }

        public InterventionItemAdapter(List<ScannedShoppingBag> bags)
        {
            this.bags = bags;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context)
                                         .Inflate(Resource.Layout.interventionBaseCell, parent, false);
            return new InterventionItemViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var castedHolder = holder as InterventionItemViewHolder;
            // Binding uses the same null check as ItemCount, so the position indexes the same list
            // that ItemCount counted.
            if (items != null)
            {
                bindItem(castedHolder, position);
            }
            else
            {
                bindBag(castedHolder, position);
            }
        }

        void bindItem(InterventionItemViewHolder holder, int position)
        {
            var item = items[position];
            holder.text.Text = new ItemNameConverter().Convert(item);
            bindQty(holder, item.quantity);
            associateImage(holder, item);
        }

        void bindBag(InterventionItemViewHolder holder, int position)
        {
            var bag = bags[position];
            holder.text.Text = new ItemNameConverter().Convert(bag);
            bindQty(holder, bag.quantity);
            associateImage(holder, bag);
        }

        private void bindQty(InterventionItemViewHolder holder, int qty) {
            // The plural resource is chosen only above one, so a quantity of 0 or 1 uses
            // singleUnit; for example, qty 3 formats the multiUnits string with 3.
            var resourceName = qty > 1 ? "multiUnits" : "singleUnit";
            holder.descriptionText.Text = string.Format(LanguageUtils.LocalizedString(resourceName), qty);
        }

        private void associateImage(InterventionItemViewHolder holder, IProductParamsProvider productParamsProvider) {
            new ImageViewItemAssociator().associate(holder.icon, productParamsProvider);
        }

        public override int ItemCount 
        { 
            get 
            {
                // The field is read once into a local, so the null check and Count see the same
                // list. With neither list set, the count is 0.
                var items = this.items;
                return (items != null) ? items.Count : this.bags?.Count ?? 0;
            } 
        }
    }
}
