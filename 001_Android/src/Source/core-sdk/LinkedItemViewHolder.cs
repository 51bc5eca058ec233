/*
 * Holds the views of one linked-item row and turns a tap anywhere on the row into a call to the
 * shared click listener, passing the row's adapter position. It also exposes the row's extra-info
 * label to the item-info extension delegate.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.Constraints;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;

namespace com.mivalin.android.core
{
	public class LinkedItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IItemInfoExtenderRow
	{
		// region public parameters

		public ConstraintLayout itemRowConstraintLayout;
		public ImageView itemImageView;
		public TextView itemNameTextView;

		IClickListener clickListener;

		#region constructor

		public LinkedItemViewHolder(View itemView, IClickListener clickListener=null) : base(itemView)
		{
			this.clickListener = clickListener;
			itemRowConstraintLayout = ItemView.FindViewById<ConstraintLayout>(Resource.Id.itemRowConstraintLayout);
			itemImageView = itemView.FindViewById<ImageView>(Resource.Id.itemImage);
			itemNameTextView = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
			// The listener is set on the row layout rather than on the image or text, so a tap on
			// any part of the row counts.
			itemRowConstraintLayout.SetOnClickListener(this);
			overrideFonts();
		}

		#endregion
		
		#region IItemInfoExtenderRow

		public SmartPlaceHolderTextView getExtraInfoTextView()
		{
			return itemRowConstraintLayout.FindViewById<SmartPlaceHolderTextView>(Resource.Id.extraInfoTextView);
		}

		public Color? getExtraInfoTextColor()
		{
			return new Color(ContextCompat.GetColor(itemRowConstraintLayout.Context, Resource.Color.itemRowExtraInfoLabelTextColor));
		}

		/// <summary>
		/// Always true, so rows in this popup report their extra-info label as hidden.
		/// </summary>
		public bool isExtraInfoLabelHidden()
		{
			return true;
		}
		
		#endregion
		
		public void OnClick(View v)
		{
			// AdapterPosition is read at tap time, so it reflects the row's current place in the
			// list rather than where the row was first bound.
			clickListener?.onSafeClick(v, AdapterPosition);
		}

		void overrideFonts()
		{
			List<View> viewsToOverrideFont = new List<View> {itemNameTextView};
			FontsManager.Instance.overrideFonts(viewsToOverrideFont, true);
		}
	}
}
