/*
 * Holds a store row's name and active-orders text views and makes the whole row clickable. A tap
 * passes the tapped view and the holder's adapter position to the given listener, and does nothing
 * when the listener is null.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;

namespace com.mivalin.android.core
{
    public class AdminStoreSelectionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;

        public TextView storeNameTextView;
        public TextView activeOrdersTextView;
    
        public AdminStoreSelectionViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;

            storeNameTextView = itemView.FindViewById<TextView>(Resource.Id.storeNameTextView);
            activeOrdersTextView = itemView.FindViewById<TextView>(Resource.Id.activeOrdersTextView);

            itemView.SetOnClickListener(this);

        }

        public void OnClick(View v)
        {
            clickListener?.onSafeClick(v, AdapterPosition);
        }
    }
}
