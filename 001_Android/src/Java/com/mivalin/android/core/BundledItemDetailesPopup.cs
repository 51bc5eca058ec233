/*
 * Shows a non-cancelable dialog with details of a bundled scanned item: its name, total price,
 * quantity and a list of the items inside it. Show stores the bundle and the dismiss callback,
 * then opens the dialog. onInflateView looks up the views, and onCreateDialog fills them and wires
 * the close button and the dismiss listener. A missing or empty bundle closes the dialog at once
 * and still reports the dismissal.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;
using System;
using System.Collections.Generic;
using System.Text;

namespace com.mivalin.android.core
{
    public class BundledItemDetailesPopup : AlertDialogBase
    {
        SmartTextView titleTextView;
        SmartCurrencyTextView totalPriceTextView;
        SmartScalableTextView quantityTextView;
        ImageView closeButton;
        RecyclerView recyclerView;
        private BundledScannedItem bundledItem;
        private Action onDismiss;

        /// <summary>
        /// The fields must be set before Show() because onCreateDialog reads them rather than
        /// taking parameters.
        /// </summary>
        public void Show(BundledScannedItem bundledItem, Action onDismiss)
        {
            this.bundledItem = bundledItem;
            this.onDismiss = onDismiss;

            Show();
        }

        protected override void onCreateDialog(AlertDialog dialog)
        {
            // Dismissal is reported by hand here because the dismiss listener below is not yet
            // attached, so onDismiss runs once on this path.
            if (bundledItem == null || bundledItem.scannedItems == null || bundledItem.scannedItems.Count == 0)
            {
                onDismiss?.Invoke();
                dialog.Dismiss();
                return;
            }

            var bundledRecyclerAdapter = new BundledItemsRecyclerViewAdapter(Android.App.Application.Context, bundledItem.scannedItems);
            recyclerView.SetAdapter(bundledRecyclerAdapter);
            recyclerView.SetLayoutManager(new LinearLayoutManager(dialog.Context, LinearLayoutManager.Vertical, false));

            // The title comes from the converter applied to the whole bundle, not to any one item
            // inside it.
            titleTextView.Key = new ItemNameConverter().Convert(bundledItem);
            totalPriceTextView.Money = bundledItem.price;
            quantityTextView.Text = bundledItem.quantity.ToString();

            // The close button is the user's only way out, since cancelable() returns false.
            closeButton.SetOnClickListener(new OnClickListener(dialog.Dismiss));
            dialog.SetOnDismissListener(new DialogOnDismissListener(onDismiss));

            FontsManager.Instance.overrideFont(titleTextView, true);
            FontsManager.Instance.overrideFonts(new List<View>() { totalPriceTextView, quantityTextView }, false);
        }

        /// <summary>
        /// onCreateDialog uses these fields, so it depends on this lookup having run first.
        /// </summary>
        protected override void onInflateView(View view)
        {
            titleTextView = view.FindViewById<SmartTextView>(Resource.Id.itemDescription);
            totalPriceTextView = view.FindViewById<SmartCurrencyTextView>(Resource.Id.itemTotalPrice);
            quantityTextView = view.FindViewById<SmartScalableTextView>(Resource.Id.quantityTextView);
            closeButton = view.FindViewById<ImageView>(Resource.Id.exitButton);
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.itemsRecyclerView);
        }

        protected override bool cancelable()
        {
            return false;
        }

        protected override int getViewResourceId()
        {
            return Resource.Layout.custom_alertdialog_combined_item_info;
        }

        protected override bool heightShouldMatchParent()
        {
            return true;
        }
    }
}
