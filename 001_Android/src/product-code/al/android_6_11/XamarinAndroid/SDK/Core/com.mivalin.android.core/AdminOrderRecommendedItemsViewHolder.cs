/*
 * Binds a row that shows up to four recommended-item thumbnails plus a "+N" label for any extra
 * items. setStatusDetails stores the list, clears the image slots it will not use, fills the first
 * slots through ImageViewItemAssociator, and shows the extra count on the fourth slot. A tap
 * anywhere on the row opens a popup with the whole stored list, and the tap is ignored while the
 * list is null or empty.
 */
namespace com.mivalin.android.core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Java.Lang;
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Text;
    using Android.Views;
    using Android.Widget;
    using Android.Support.Constraints;
    using Android.Support.V4.Content;
    using Android.Support.V7.Widget;

    using Shared;

    using Exception = Java.Lang.Exception;
    using Button = Android.Widget.Button;
    using Scene = Android.Transitions.Scene;
    using com.mivalin.android.core.sdk;

    public class AdminOrderRecommendedItemsViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, View.IOnClickListener
    {
        
        TextView moreItemsTextView;

        /// <summary>
        /// Set by setStatusDetails and read by OnClick; it stays null until the first bind, which
        /// OnClick checks for.
        /// </summary>
        List<GuessedItem> guessedItems;

        /// <summary>
        /// Four fixed slots in display order, where slot i shows guessed item i.
        /// </summary>
        ImageView[] imageViews;

        public AdminOrderRecommendedItemsViewHolder(View itemView) : base (itemView)
        {
            ImageView firstImageView = itemView.FindViewById<ImageView>(Resource.Id.firstImageView);
            ImageView secondImageView = itemView.FindViewById<ImageView>(Resource.Id.secondImageView);
            ImageView thirdImageView = itemView.FindViewById<ImageView>(Resource.Id.thirdImageView);
            ImageView fourthImageView = itemView.FindViewById<ImageView>(Resource.Id.fourthImageView);
            moreItemsTextView = itemView.FindViewById<TextView>(Resource.Id.moreItemsTextView);
            this.imageViews = new ImageView[] {
                            firstImageView,
                            secondImageView,
                            thirdImageView,
                            fourthImageView
                        };
            // Also called on every bind, so a recycled row does not keep a stale "+N"; Invisible
            // keeps the label's space in the layout.
            hideViews();
            overrideFonts();
            itemView.SetOnClickListener(this);
        }

        private void overrideFonts()
        {
            List<Android.Views.View> notBoldFonts = new List<Android.Views.View>() {
                 moreItemsTextView,
            };
            FontsManager.Instance.overrideFonts(notBoldFonts, true);
        }

        private void hideViews()
        {
            moreItemsTextView.Visibility = ViewStates.Invisible;
        }

        public void setStatusDetails(AdminOrderStatusTabRecommndedItemsModel adminOrderStatusTabRecommndedItemsModel)
        {
            this.guessedItems = adminOrderStatusTabRecommndedItemsModel.guessedItems;
            // This must match the length of imageViews, since both loops index that array up to
            // this bound.
            int availableItemViews = 4;
            hideViews();

            // Clears the slots that have no item, for example 2 items clear slots 2 and 3; with 4
            // or more items this loop does not run.
            for (int i = this.guessedItems.Count; i < availableItemViews; i++)
            {
                new ImageViewItemAssociator().disassociate(this.imageViews[i]);
            }

            for (int i = 0; (i < this.guessedItems.Count) && (i < availableItemViews); i++)
            {
                ImageView item = this.imageViews[i];
                GuessedItem guessedItem = this.guessedItems[i];

                // For example, with 6 items slots 0 to 3 are filled, and at i = 3 the label shows
                // "+2", the number of items left over.
                if ((i == availableItemViews - 1) && (this.guessedItems.Count > availableItemViews))
                {
                    this.moreItemsTextView.Visibility = ViewStates.Visible;
                    this.moreItemsTextView.Text = $"+{this.guessedItems.Count - 4}";
                }

                new ImageViewItemAssociator().associate(item, guessedItem);
            }
        }

        public void OnClick(View v)
        {
            if (this.guessedItems == null || this.guessedItems.Count == 0) return;
            SmartPopup.Instance.ShowRecommendedItemsPopup(this.guessedItems);
        }
    }
}
