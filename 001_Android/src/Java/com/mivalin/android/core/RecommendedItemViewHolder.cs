/*
 * View holder for one recommended-item row. The constructor finds the image and name views once
 * and applies the font override, and SetItem fills them from a GuessedItem, leaving the image to
 * ImageViewItemAssociator.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;
using Shared;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
namespace com.mivalin.android.core
{
	public class RecommendedItemViewHolder : RecyclerView.ViewHolder
	{
		private ImageView itemImageView;
		private TextView itemNameTextView;

		public RecommendedItemViewHolder(View itemView) : base(itemView)
		{
			this.itemImageView = itemView.FindViewById<ImageView>(Resource.Id.itemImageView);
			this.itemNameTextView = itemView.FindViewById<TextView>(Resource.Id.itemNameTextView);

			overrideFonts();
		}


		private void overrideFonts()
		{
			var itemNameList = new List<View> { itemNameTextView };

			FontsManager.Instance.overrideFonts(itemNameList, true);
		}

		/// <summary>
		/// Called on each bind, so it overwrites whatever a recycled holder showed before.
		/// </summary>
		public void SetItem(GuessedItem guessedItem)
		{
			new ImageViewItemAssociator().associate(itemImageView, guessedItem);

			this.itemNameTextView.Text = guessedItem.description;
		}
	}
}
