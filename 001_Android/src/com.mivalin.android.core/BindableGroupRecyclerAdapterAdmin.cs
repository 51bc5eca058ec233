/*
 * Fills each row of an admin rescan list with a scanned item's image, name, weight statistics and
 * how far its admin verification has got. The constructor binds ItemsSource and updatedIndex to
 * the AdminOrderRescanViewModel through the AdminOrderView passed in as the context.
 * OnAttachedToRecyclerView keeps the list, and the updatedIndex setter later uses it to refresh
 * and scroll. Rows come from items_list_view_admin, and each row's progress bar is tinted from red
 * to green.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.admin;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using Shared;
using Shared.MivaLin.Views.Converters;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using com.mivalin.android.core.sdk.Controls;

namespace com.mivalin.android.core
{
    public class BindableGroupRecyclerAdapterAdmin : RecyclerView.Adapter
    {
        private RecyclerView mRecyclerView;
        private ImageViewItemAssociator imageViewItemAssociator;
        private ItemNameConverter itemNameConverter;

        private IUserLifecycleManager userLifecycleManager;
        private ITransactionLifecycleManager transactionLifecycleManager;

        private List<ScannedItem> _itemsSource;
        public List<ScannedItem> ItemsSource
        {
            get => _itemsSource;
            set => _itemsSource = value;
        }

        /// <summary>
        /// Binding target only: the getter always returns 0. A value of 0 or more posts a full
        /// refresh and then a scroll to that row. Posting runs both after the current layout pass,
        /// and the setter relies on the RecyclerView captured in OnAttachedToRecyclerView.
        /// </summary>
        public int updatedIndex
        {
            get => 0;
            set
            {
                if (value >= 0)
                {
                    mRecyclerView.Post(() =>
                    {
                        NotifyDataSetChanged();
                        mRecyclerView.ScrollToPosition(value);
                    });
                }
            }
        }

        public BindableGroupRecyclerAdapterAdmin(Context context)
        {
            userLifecycleManager = SmartResolver.GetInstance<IUserLifecycleManager>();
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            // The context must be an AdminOrderView, because the binding set is created from that
            // view.
            var bindingSet = (context as AdminOrderView).CreateBinding(this);
            bindingSet.For(bindableGroupRecyclerAdaptor => bindableGroupRecyclerAdaptor.ItemsSource)
                .To<AdminOrderRescanViewModel>(vm => vm.ScannedItems).Apply();
            bindingSet.For(bindableGroupRecyclerAdaptor => bindableGroupRecyclerAdaptor.updatedIndex)
                .To<AdminOrderRescanViewModel>(vm => vm.updatedIndex).Apply();
            imageViewItemAssociator = new ImageViewItemAssociator();
            itemNameConverter = new ItemNameConverter();
        }

        public override int ItemCount => ItemsSource.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var scannedItem = ItemsSource[position];
            var adminOrderListViewHolder = holder as AdminOrderListViewHolder;
            var quantity = scannedItem.quantity;
            var adminVerificationQuantity = scannedItem.adminVerificationQuantity;
            // Courtesy items are shown as weighed even when their weight is 0.
            var isSoldByWeight = scannedItem.weight > 0 || scannedItem.type == ScannedItemType.Courtesy;

            // Only non-admin users change the VSC label's visibility here. For them it is hidden
            // but still takes up its space in the layout.
            if (!userLifecycleManager.IsAdmin())
            {
                adminOrderListViewHolder.vscTv.Visibility = ViewStates.Invisible;
            }
            
            adminOrderListViewHolder.vscTv.Text = scannedItem.getWeightSignature()?.vsc ?? "0";
            if (scannedItem.type == ScannedItemType.OfflineMode)
            {
                adminOrderListViewHolder.ivItemImage2.SetImageResource(Resource.Drawable.OfflineMode);
            }
            else
            {
                imageViewItemAssociator.associate(adminOrderListViewHolder.ivItemImage2, scannedItem);
            }

            var signature = scannedItem.getWeightSignature();
            adminOrderListViewHolder.avgWeightTv.Text = "w:" + Math.Round(signature?.avgWeight ?? default, 2);
            adminOrderListViewHolder.stdTv.Text = "d:" + Math.Round(signature?.stdDev ?? default, 2);
            
            adminOrderListViewHolder.tvItemName.Text = itemNameConverter.Convert(scannedItem);
            adminOrderListViewHolder.qtyLayout.Visibility = ViewStates.Visible;
            adminOrderListViewHolder.qtyLayout.LayoutParameters.Width =  DpiToPixelConverter.Convert(80);
            // Each bind builds a new clip drawable, so every row tints its own paint. With left
            // gravity and horizontal orientation, the bar's progress reveals the colour from the
            // left edge.
            var progressDrawable = new ShapeDrawable(new RectShape());
            var clipDrawable = new ClipDrawable(progressDrawable, GravityFlags.Left, ClipDrawableOrientation.Horizontal);
            
            // The old progress is cleared before the new drawable is assigned and the real value
            // is set below.
            adminOrderListViewHolder.progressBar.Progress = 0;
            adminOrderListViewHolder.progressBar.ProgressDrawable = clipDrawable;
            
            // Weighed items have no count to compare, so the bar shows only two states: full green
            // (hue 120) once any verification is recorded, otherwise a red sliver at 4.
            if (isSoldByWeight)
            {
                var weightString = UnitOfMeasureUtils.GetFormattableWeightWithUomString(UnitOfMeasure.Ounce);
                var weight = UnitOfMeasureUtils.GetScannedItemDisplayableWeight(scannedItem);
                var quantityString = string.Format(weightString,weight);
                adminOrderListViewHolder.tvQuantity.Text = quantityString;
        
                if (adminVerificationQuantity != 0)
                {
                    progressDrawable.Paint.Color = Color.HSVToColor(new float[] {120, 1, 1});
                    adminOrderListViewHolder.progressBar.Progress = 100;
                }
                else
                {
                    progressDrawable.Paint.Color = Color.HSVToColor(new float[] {0, 1, 1});
                    adminOrderListViewHolder.progressBar.Progress = 4;
                }
            }
            else
            {
                adminOrderListViewHolder.tvQuantity.Text = adminVerificationQuantity + "/" + quantity;
                // The hue runs from red (0) to green (120) in step with the share verified. For
                // example, 1 of 4 gives 0.25, a hue of 30 and progress 25.
                var progress = (double) (adminVerificationQuantity) / quantity;
                progressDrawable.Paint.Color = Color.HSVToColor(new []{(float)progress * 120, 1, 1});
                var intProgress = (int) (progress * 100);
                // A result of 0 is raised to 4 so an unverified row still shows a small red bar.
                adminOrderListViewHolder.progressBar.Progress = intProgress == default? 4: intProgress;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The third argument is false, so the row is inflated with the parent's layout params
            // and the RecyclerView attaches it.
            View itemView =
                LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_admin,
                    parent, false);
            return new AdminOrderListViewHolder(itemView, null);
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
            mRecyclerView = recyclerView;
        }
    }
}
