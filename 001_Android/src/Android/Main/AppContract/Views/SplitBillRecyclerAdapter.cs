/*
 * Fills a RecyclerView with the current order's scanned items, each row showing two buttons that
 * count the units left in the main order and the units moved to the second order. Tapping either
 * button asks the view model to move one unit and rebinds that row. The view model is held weakly,
 * so the adapter never keeps it alive, and taps are ignored once it has been collected.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core {

    public class SplitBillRecyclerAdapter: RecyclerView.Adapter {
        /// <summary>
        /// Weak, so taps after the view model is gone are simply dropped in splitAndReload.
        /// </summary>
        private WeakReference<SplitBillViewModel> weakViewModel;
        private List<ScannedItem> scannedItems;

        public SplitBillRecyclerAdapter(SplitBillViewModel viewModel) {
            weakViewModel = new WeakReference<SplitBillViewModel>(viewModel);
            // The item list fetched here is the one that ItemCount, binding and splitting all read
            // from afterwards.
            scannedItems = viewModel.GetSmartOrder().items;
        }


        public override int ItemCount {
            get {
                return scannedItems.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
            var item = scannedItems[position];
            var splitBillHolder = holder as SplitBillViewHolder;

            new ImageViewItemAssociator().associate(splitBillHolder.itemImageView, item);

            // Only weighted items show a weight, formatted as kilograms. Other items use Invisible
            // rather than Gone, so the row layout keeps its shape.
            if(item.type == ScannedItemType.Weighted) {
                splitBillHolder.weightedItemWeightTextView.Visibility = ViewStates.Visible;
                var weight = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(item);
                splitBillHolder.weightedItemWeightTextView.Text = string.Format(UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.Kg), weight);
            } else
                splitBillHolder.weightedItemWeightTextView.Visibility = ViewStates.Invisible;

            splitBillHolder.itemDescriptionTextView.Text = new ItemNameConverter().Convert(item);

            // The main button shows the units still in the main order. For example, quantity 3
            // with splittedQuantity 1 shows "2" on the main button and "1" on the second.
            this.setButtonText(splitBillHolder.mainOrderButton, item.quantity - item.splittedQuantity);
            // Listeners are replaced on every bind, so a recycled holder never keeps the previous
            // row's position.
            splitBillHolder.mainOrderButton.SetOnClickListener(new OnClickListener(() => { splitAndReload(position, true); }));

            this.setButtonText(splitBillHolder.secondOrderButton, item.splittedQuantity);
            splitBillHolder.secondOrderButton.SetOnClickListener(new OnClickListener(() => { splitAndReload(position, false); }));
        }

        /// <summary>
        /// A quantity of zero shows a larger "+" (28 dip); any other quantity shows the number at
        /// 20 dip.
        /// </summary>
        private void setButtonText(Button button, int quantity) {
            string text;
            int textSize;
            if(quantity == 0) {
                text = "+";
                textSize = 28;
            } else {
                text = quantity.ToString();
                textSize = 20;
            }
            button.Text = text;
            button.SetTextSize(Android.Util.ComplexUnitType.Dip, textSize);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.split_bill_row, parent, false);
            return new SplitBillViewHolder(itemView);
        }

        /// <summary>
        /// Moves one unit of the item toward the main order when mainOrder is true, otherwise
        /// toward the second order. NotifyItemChanged rebinds only this row so both button labels
        /// refresh.
        /// </summary>
        private void splitAndReload(int position, bool mainOrder) {
            var item = scannedItems[position];
            SplitBillViewModel viewModel;
            this.weakViewModel.TryGetTarget(out viewModel);

            if(viewModel == null)
                return;

            viewModel.Split(item, mainOrder, 1);
            NotifyItemChanged(position);
        }

        /// <summary>
        /// Looks up the row's views once per holder. The description and weight texts get the
        /// regular font and both buttons the bold one.
        /// </summary>
        class SplitBillViewHolder: RecyclerView.ViewHolder {
            public ImageView itemImageView;
            public TextView weightedItemWeightTextView;
            public TextView itemDescriptionTextView;
            public Button mainOrderButton;
            public Button secondOrderButton;

            public SplitBillViewHolder(View itemView): base(itemView) {
                itemImageView = itemView.FindViewById<ImageView>(Resource.Id.itemImageView);
                weightedItemWeightTextView = itemView.FindViewById<TextView>(Resource.Id.weightedItemWeightTextView);
                itemDescriptionTextView = itemView.FindViewById<TextView>(Resource.Id.itemDescriptionTextView);
                mainOrderButton = itemView.FindViewById<Button>(Resource.Id.mainOrderButton);
                secondOrderButton = itemView.FindViewById<Button>(Resource.Id.secondOrderButton);

                var toOverrideWithRegularFont = new List<View>() {
                    itemDescriptionTextView,
                    weightedItemWeightTextView
                };
                var toOverrideWithBoldFont = new List<View>() {
                    mainOrderButton,
                    secondOrderButton
                };
                FontsManager.Instance.overrideFonts(toOverrideWithRegularFont, false);
                FontsManager.Instance.overrideFonts(toOverrideWithBoldFont, true);
            }
        }
    }
}
