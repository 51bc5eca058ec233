/*
 * Binds one RecyclerView row that shows a Bluetooth device's icon, name, MAC address and status.
 * The constructor looks up the row's views and registers the holder as the row layout's click
 * listener. It then applies fonts to the row's texts. Each tap is passed to the optional listener
 * together with the row's adapter position. Without a listener, taps are ignored.
 */
using System.Collections.Generic;
using Android.Support.Constraints;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class BluetoothDeviceViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, Android.Views.View.IOnClickListener
    {
        public ConstraintLayout itemRowConstraintLayout;
        public ImageView deviceIconImageView;
        public TextView deviceNameTextView;
        public TextView macAddressTextView;
        public TextView statusTextView;

        private IClickListener clickListener;

        public BluetoothDeviceViewHolder(View itemView, IClickListener clickListener = null) : base(itemView)
        {
            this.clickListener = clickListener;

            itemRowConstraintLayout = base.ItemView.FindViewById<ConstraintLayout>(Resource.Id.itemRowConstraintLayout);
            deviceIconImageView = itemView.FindViewById<ImageView>(Resource.Id.deviceIcon);
            deviceNameTextView = itemView.FindViewById<TextView>(Resource.Id.tvDeviceName);
            macAddressTextView = itemView.FindViewById<TextView>(Resource.Id.macAddress);
            statusTextView = itemView.FindViewById<TextView>(Resource.Id.status);

            // The listener sits on the whole row layout, so a tap anywhere in the row reaches
            // OnClick.
            itemRowConstraintLayout.SetOnClickListener(this);
            overrideFonts();
        }

        public void OnClick(View v)
        {
            if (clickListener != null)
            {
                // AdapterPosition is read when the tap happens, so it gives the row's current
                // position in the adapter rather than the position it was bound at.
                clickListener.onSafeClick(v, base.AdapterPosition);
            }
        }

        private void overrideFonts()
        {
            List<View> fontViews = new List<View>();
            fontViews.Add(this.macAddressTextView);
            fontViews.Add(this.statusTextView);
            // The MAC and status texts share one overrideFonts call with false, while the name
            // gets its own overrideFont call with true, so the name is styled apart from the other
            // two.
            FontsManager.Instance.overrideFonts(fontViews, false);

            FontsManager.Instance.overrideFont(deviceNameTextView, true);
        }
    }
}
