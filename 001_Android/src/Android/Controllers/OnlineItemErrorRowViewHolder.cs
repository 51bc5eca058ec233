/*
 * Binds one row of a scanning-error list to an ItemErrorDto. bind picks the title and details text
 * from the item's description or barcode, then sets the row image and its controls. Linked, online
 * and markdown error items get an action button and an underlined remove link. Both controls call
 * the constructor's callbacks with the item and the row's adapter position. Other items show a red
 * localized error title and no actions.
 */
using System;
using Android.Content;
using Java.Lang;
using Android.Media;
using Android.Text;
using Android.Text.Style;
using Android.Support.V7.Widget;
using Android.Support.Constraints;
using Android.Views;
using Android.App;
using Android.Widget;
using Android.Graphics;
using Color = Android.Graphics.Color;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core
{
	public class OnlineItemErrorRowViewHolder : RowViewHolder
	{
		public static int layoutResource = Resource.Layout.row_online_item_errors_scanning;

		private ImageView itemImage;
		private TextView titleTextView;
		private TextView detailsTextView;
		private TextView errorTextView;
		private ConstraintLayout actionButton;
        private ImageViewItemAssociator associator;
		private SafeClickImposer safeClickImposer;
        private Action<ItemErrorDto, int> handleItem;
        private Action<ItemErrorDto, int> removeItem;

		public OnlineItemErrorRowViewHolder (View itemView, Action<ItemErrorDto, int> handleItem, Action<ItemErrorDto, int> removeItem) : base(itemView)
		{
			this.itemImage = itemView.FindViewById<ImageView> (Resource.Id.itemImage);
			this.titleTextView = itemView.FindViewById<TextView> (Resource.Id.titleTextView);
			this.detailsTextView = itemView.FindViewById<TextView> (Resource.Id.detailsTextView);
			this.errorTextView = itemView.FindViewById<TextView> (Resource.Id.errorTextView);
			this.actionButton = itemView.FindViewById<ConstraintLayout> (Resource.Id.actionButton);
            this.associator = new ImageViewItemAssociator();
			this.safeClickImposer = new SafeClickImposer ();
			this.handleItem = handleItem;
            this.removeItem = removeItem;
		}

		public void bind(ItemErrorDto item)
		{
            // With no description, the title becomes the localized "barcode" label plus "#", and
            // the details line shows the barcode data.
            if(string.IsNullOrEmpty(item.description))
			{
				this.titleTextView.Text = LanguageUtils.LocalizedString("barcode") + "#";
				this.detailsTextView.Text = item.barcode.Data;
                this.detailsTextView.Visibility = ViewStates.Visible;
			}
			else 
			{
                this.titleTextView.Text = item.description;
                // The text is cleared as well as hidden, so a reused holder does not keep the
                // barcode of the item it showed before.
                this.detailsTextView.Text = "";
                this.detailsTextView.Visibility = ViewStates.Gone;
			}
			this.associateItemImage (item);
            this.setCellButtons (item);
            FontsManager.Instance.overrideFont(titleTextView, true);
            FontsManager.Instance.overrideFont(detailsTextView, false);
		}

        private void setCellButtons(ItemErrorDto item)
		{
			if(item is LinkedItemErrorDto || item is OnlineItemErrorDto || item is MarkdownItemErrorDto)
			{
				// A handled item hides the action button but keeps its remove link.
				this.actionButton.Visibility = item.handled ? ViewStates.Gone : ViewStates.Visible;
				// AdapterPosition is read when the click happens, not at bind time, so the index
				// stays current after rows above this one are removed.
				this.safeClickImposer.Impose (this.actionButton, () => { this.handleItem?.Invoke (item, this.AdapterPosition); });
				var removeString = LanguageUtils.LocalizedString ("remove");
				var spanString = new SpannableString (removeString);
				// Both spans cover the whole string, from 0 to its length.
				spanString.SetSpan (new UnderlineSpan (), 0, spanString.Length (), 0);
				var cloudColor = new Color((int)new sdk.Tools.ColorProvider().provide(Resource.Color.itemErrorCloudImageColor));
				spanString.SetSpan (new ForegroundColorSpan(cloudColor), 0, spanString.Length (), SpanTypes.ExclusiveExclusive);
				this.errorTextView.SetText(spanString, TextView.BufferType.Spannable);
				this.errorTextView.SetOnClickListener (new OnClickListener(() => { this.removeItem (item, this.AdapterPosition); }));

			} else {
				// The resource key is built from the error code, so error code 5 looks up
				// "Title_5".
				this.errorTextView.Text = LanguageUtils.LocalizedString (string.Format("Title_{0}",item.errorCode));
				this.errorTextView.SetTextColor (new Color (255, 0, 0));
                FontsManager.Instance.overrideFont(errorTextView, true);
				this.actionButton.Visibility = ViewStates.Gone;
				// The listener is cleared so that a reused row, which may have had a remove link,
				// no longer removes anything when tapped.
				this.errorTextView.SetOnClickListener (null);
			}
		}

        private void associateItemImage(ItemErrorDto item)
		{
            // Online items draw the gift-card icon directly. All other items pass this error icon
            // to the associator.
            var cloudImage = Resource.Drawable.offlineScanningErrorIcon;
			if (item is LinkedItemErrorDto)
			{
				this.associator.associate (this.itemImage, item, cloudImage);
			}
			else if (item is OnlineItemErrorDto)
			{
                var giftIcon = Resource.Drawable.offlineGiftCardIcon;
                itemImage.SetImageDrawable(Android.Support.V4.Content.ContextCompat.GetDrawable(itemImage.Context, giftIcon));
			}
			else
			{
				this.associator.associate (this.itemImage, item, cloudImage);
			}
		}
	}
}
