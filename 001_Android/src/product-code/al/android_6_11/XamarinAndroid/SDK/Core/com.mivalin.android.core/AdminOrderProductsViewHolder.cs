/*
 * Binds the views of one product row inside a RecyclerView. The constructor looks up each child
 * view once by resource id and keeps it in a public field, so the adapter can fill the row without
 * repeated FindViewById calls. A tap anywhere on the row goes to the shared IClickListener
 * together with the row's adapter position. The interface methods expose the extra-info and
 * per-unit views, plus two fixed answers: no extra-info colour, and an extra-info label that is
 * not hidden.
 */
namespace com.mivalin.android.core
{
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

    using Button = Android.Widget.Button;
    using Scene = Android.Transitions.Scene;
    using com.mivalin.android.core.sdk;

    internal class AdminOrderProductsViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, View.IOnClickListener, IAdminProductsTabItemInfoExtenderRow
    {
        /// <summary>
        /// May be null; OnClick then does nothing.
        /// </summary>
        IClickListener clickListener;
        public ConstraintLayout container;
        public ImageView itemImageView;
        public TextView itemNameTextView;
        public SmartPlaceHolderTextView extraInfoTextView;
        public TextView starterTextView;
        public SmartCurrencyTextView unitPriceTextView;
        public SmartTextView perUnitTextView;
        public SmartCurrencyTextView itemPriceTextView;
        public SmartTextView itemReliabilityTextView;
        public TextView infoTextView;

        public AdminOrderProductsViewHolder(View itemView, IClickListener clickListener) : base(itemView)
        {
            container = itemView.FindViewById<ConstraintLayout>(Resource.Id.row_container_layout);
            itemImageView = itemView.FindViewById<ImageView>(Resource.Id.itemImageView);
            itemNameTextView = itemView.FindViewById<TextView>(Resource.Id.itemNameTextView);
            extraInfoTextView = itemView.FindViewById<SmartPlaceHolderTextView>(Resource.Id.extraInfoTextView);
            starterTextView = itemView.FindViewById<TextView>(Resource.Id.starterTextView);
            unitPriceTextView = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.unitPriceTextView);
            perUnitTextView = itemView.FindViewById<SmartTextView>(Resource.Id.perUnitTextView);
            itemPriceTextView = itemView.FindViewById<SmartCurrencyTextView>(Resource.Id.itemPriceTextView);
            itemReliabilityTextView = itemView.FindViewById<SmartTextView>(Resource.Id.itemReliabilityTextView);
            infoTextView = itemView.FindViewById<TextView>(Resource.Id.infoTextView);

            this.clickListener = clickListener;

            // Registering the holder itself makes the whole row the click target rather than any
            // single child view.
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // AdapterPosition is read at tap time, so it gives the row's current place even after
            // items above it have moved. It can be RecyclerView.NoPosition (-1) while the row is
            // being removed or not yet laid out.
            this.clickListener?.OnClick(v, this.AdapterPosition);
        }

        public SmartPlaceHolderTextView getExtraInfoTextView() => extraInfoTextView;

        /// <summary>
        /// Always answers with no colour; this row supplies no extra-info text colour.
        /// </summary>
        public Android.Graphics.Color? getExtraInfoTextColor() => null;

        public bool isExtraInfoLabelHidden() => false;

        public SmartTextView getPerUnitTextView() => perUnitTextView;
    }
}
