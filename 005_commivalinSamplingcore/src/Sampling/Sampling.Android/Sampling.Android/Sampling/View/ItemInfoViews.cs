/*
 * Wraps the views of one item-info row. ItemWeightSignatureView looks up the image, description,
 * samples, weight, barcode and arrow views under a given root, mirrors the arrow for right-to-left
 * languages and applies the shared font override. It can be built on a row view or on a whole
 * activity; when built on an activity it also colours the info and barcode texts.
 * ItemScanCellViewHolder reuses it as a RecyclerView row that passes clicks on with the adapter
 * position. RecyclerHeaderTitleRow holds a section title.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.Sampling
{
    /// <summary>
    /// Finds each view by id under the root it is given, so the inflated layout must contain these
    /// ids for the properties to be non-null.
    /// </summary>
    public class ItemWeightSignatureView : IItemInfoExtenderRow
    {
        public View container {get; private set;}
        public ImageView itemImageView { get; private set; }
        public SmartTextView itemDecriptionTextView { get; private set; }
        public SmartDescriptionedTextView samplesTextView { get; private set; }
        public SmartDescriptionedTextView weightTextView { get; private set; }
        public SmartDescriptionedTextView barcodeTextView { get; private set; }
        public ImageView rowImageView { get; private set; }

        public ItemWeightSignatureView(View parentView)
        {
            container = parentView.FindViewById(Resource.Id.mainLayout);
            itemImageView = parentView.FindViewById<ImageView>(Resource.Id.itemImageView);
            itemDecriptionTextView = parentView.FindViewById<SmartTextView>(Resource.Id.itemDecriptionTextView);
            samplesTextView = parentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.samplesTextView);
            weightTextView = parentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.weightTextView);
            barcodeTextView = parentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.barcodeTextView);
            rowImageView = parentView.FindViewById<ImageView>(Resource.Id.arrowIV);

            // bool.Parse accepts only true or false text, so the localized isLtr entry must hold
            // one of them or construction throws FormatException. A ScaleX of -1 flips the arrow
            // horizontally so it points the other way in right-to-left layouts.
            if (!bool.Parse(Shared.LanguageUtils.LocalizedString("isLtr")))
            {
                rowImageView.ScaleX = -1;
            }

            overrideFonts();
        }

        /// <summary>
        /// Runs the root-view constructor on the window's decor view first, so every field is set
        /// before the colours below are applied.
        /// </summary>
        public ItemWeightSignatureView(Android.App.Activity parentView) : this(parentView.Window.DecorView)
        {
            var infoColor = new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(parentView, Resource.Color.samplingItemCellInfoColor));
            samplesTextView.SetTextColor(infoColor);
            weightTextView.SetTextColor(infoColor);
            var barcodeColor = new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(parentView, Resource.Color.samplingItemBarcodeColor));
            barcodeTextView.SetTextColor(barcodeColor);
        }


        /// <summary>
        /// Passes the four text views to the shared FontsManager in one list; the image views are
        /// left out.
        /// </summary>
        void overrideFonts()
        {
            var fontsManager = FontsManager.Instance;
            fontsManager.overrideFonts(new System.Collections.Generic.List<View> { itemDecriptionTextView, samplesTextView, weightTextView, barcodeTextView });
        }

        public SmartPlaceHolderTextView getExtraInfoTextView()
        {
            return container.FindViewById<SmartPlaceHolderTextView>(Resource.Id.extraInfoTextView);
        }

        /// <summary>
        /// Reports the barcode view's current colour. That is samplingItemBarcodeColor when the row
        /// is built from an activity; in a scan cell the barcode view keeps its layout colour.
        /// </summary>
        public global::Android.Graphics.Color? getExtraInfoTextColor()
        {
            return new global::Android.Graphics.Color(barcodeTextView.CurrentTextColor);
        }

        /// <summary>
        /// Always true for this row type, so callers are told the extra-info label is hidden.
        /// </summary>
        public bool isExtraInfoLabelHidden()
        {
            return true;
        }

    }

    /// <summary>
    /// Delegates all view lookups to an ItemWeightSignatureView built on the row view, and adds
    /// only click handling and its own text colours.
    /// </summary>
    public class ItemScanCellViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IItemInfoExtenderRow
    {
        ItemWeightSignatureView itemWeightSignatureView;
        IClickListener clickListener;

        public View container { get { return itemWeightSignatureView.container; } }
        public ImageView itemImageView { get { return itemWeightSignatureView.itemImageView; } }
        public TextView itemDecriptionTextView { get { return itemWeightSignatureView.itemDecriptionTextView; } }
        public SmartDescriptionedTextView samplesTextView { get { return itemWeightSignatureView.samplesTextView; } }
        public SmartDescriptionedTextView weightTextView { get { return itemWeightSignatureView.weightTextView; } }

        public ItemScanCellViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            this.itemWeightSignatureView = new ItemWeightSignatureView(itemView);
            this.clickListener = clickListener;
            itemView.SetOnClickListener(this);
            // Here the samples and weight texts take the barcode colour, while the activity form
            // gives them the info colour.
            var barcodeColor = new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(itemView.Context, Resource.Color.samplingItemBarcodeColor));
            samplesTextView.SetTextColor(barcodeColor);
            weightTextView.SetTextColor(barcodeColor);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at click time, so the listener gets the row's current place
            // in the list rather than the place it had at creation. Nothing is sent when no
            // listener was given.
            clickListener?.onSafeClick(v, base.AdapterPosition);
        }

        public SmartPlaceHolderTextView getExtraInfoTextView()
        {
            return itemWeightSignatureView.getExtraInfoTextView();
        }

        public global::Android.Graphics.Color? getExtraInfoTextColor()
        {
            return itemWeightSignatureView.getExtraInfoTextColor();
        }

        public bool isExtraInfoLabelHidden()
        {
            return itemWeightSignatureView.isExtraInfoLabelHidden();
        }

    }

    public class RecyclerHeaderTitleRow : RecyclerView.ViewHolder
    {
        public TextView titleTextView;

        public RecyclerHeaderTitleRow(View itemView) : base(itemView)
        {
            titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }
    }
}
