/*
 * Holds one payment option row's title and image views for a RecyclerView. It forwards taps on the
 * row's root layout to an IClickListener together with the row's adapter position.
 */
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    internal class PaymentOptionsViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        internal SmartTextView paymentOptionTitle;
        internal ImageView paymentImageView;

        public PaymentOptionsViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;

            paymentOptionTitle = itemView.FindViewById<SmartTextView>(Resource.Id.paymentOptionTitle);
            paymentImageView = itemView.FindViewById<ImageView>(Resource.Id.paymentImageView);
            RelativeLayout mainPaymentOptionRelativeLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.mainPaymentOptionRelativeLayout);

            mainPaymentOptionRelativeLayout.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                // AdapterPosition is read at tap time, so it reflects the row's current place in
                // the list. When no listener was supplied, taps are ignored.
                clickListener.OnClick(v, AdapterPosition);
            }
        }
    }
}
