/*
 * Feeds a RecyclerView with a list of item weight signatures, one row for each entry. Assigning
 * the list, for example through data binding, redraws every row. Each bind fills the row with the
 * item's converted name, its valid sample count and its average weight in pounds, all localized
 * right away, then sets the image. After that, an optionally resolved delegate may extend the row.
 * Rows are inflated from the sampling_scan_cell layout and share a single click listener.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Java.Lang;
using Shared;
using com.mivalin.android.core.sdk;
using Shared.MivaLin.Views.Converters;


namespace com.mivalin.android.Sampling
{
	public class ItemScanRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Backing list; null is allowed and gives an empty list view.
        /// </summary>
        private List<ItemWeightSignatureHeader> _weightSignatures;
        private ItemNameConverter itemNameConverter;
        private ImageViewItemAssociator imageViewItemAssociator;

        public List<ItemWeightSignatureHeader> weightSignatures
        {
            get
            {
                return _weightSignatures;
            }
            set
            {
                _weightSignatures = value;
                // Only replacing the whole list reaches this refresh; adding or removing entries
                // in the same list object does not notify the view.
                NotifyDataSetChanged();
            }
        }


        /// <summary>
        /// Read only when a holder is created, so it must be set before the RecyclerView starts
        /// creating rows.
        /// </summary>
        public IClickListener clickListener { get; set; }

        public ItemScanRecyclerAdapter() : base()
        {
            itemNameConverter = new ItemNameConverter();
            imageViewItemAssociator = new ImageViewItemAssociator();
        }

        public override int ItemCount
        {
            get 
            {
                // A null list reports zero rows rather than throwing.
                if(weightSignatures != null)
                {
                    return weightSignatures.Count;
                }

                return 0;
            }
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders of any other type are left unbound.
            if (!(holder is ItemScanCellViewHolder))
                return;

            var viewHolder = holder as ItemScanCellViewHolder;

            var item = weightSignatures[position];

            viewHolder.itemDecriptionTextView.Text = itemNameConverter.Convert(item);

            // Prefixes here are localized strings resolved now, so rows must be rebound
            // (NotifyDataSetChanged) to pick up a language change.
            viewHolder.samplesTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanSamplesTitle");
            viewHolder.samplesTextView.ValueText = string.Format("{0}", item.validSamplesCount);

            viewHolder.weightTextView.Prefix = LanguageUtils.LocalizedString("samplingItemScanAvgWeightTitle");
            // Weight is always shown in pounds: the postfix is the localized pound label and the
            // value is formatted for that unit.
            viewHolder.weightTextView.Postfix = LanguageUtils.LocalizedString(UnitOfMeasureUtils.GetUomStringResourceKey(UnitOfMeasure.Pound));
            viewHolder.weightTextView.ValueText = UnitOfMeasureUtils.GetDisplayableWeight(item.avgWeight, UnitOfMeasure.Pound);

            imageViewItemAssociator.associate(viewHolder.itemImageView, item);

            // Resolved on every bind; when nothing is registered the row stays as filled above.
            var rowInfoExtenderViewDelegate = SmartResolver.GetInstance<IItemRowInfoExtenderGeneralViewDelegate>();
            rowInfoExtenderViewDelegate?.Initilize(viewHolder, item);
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the row itself.
            return new ItemScanCellViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sampling_scan_cell, parent, false), clickListener);
        }
    }
}
