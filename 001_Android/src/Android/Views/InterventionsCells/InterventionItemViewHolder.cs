/*
 * Holds the three child views of one intervention row, looked up by id once when the holder is
 * created. Binding can then set the icon, title and subtitle without searching the view tree
 * again.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class InterventionItemViewHolder : RecyclerView.ViewHolder
    {
        internal ImageView icon;
        internal TextView text;
        internal TextView descriptionText;

        public InterventionItemViewHolder(View itemView) : base(itemView)
        {
            icon = itemView.FindViewById<ImageView>(Resource.Id.interventionIcon);
            text = itemView.FindViewById<TextView>(Resource.Id.interventionTitle);
            descriptionText = itemView.FindViewById<TextView>(Resource.Id.interventionSubTitle);
        }
    }
}
