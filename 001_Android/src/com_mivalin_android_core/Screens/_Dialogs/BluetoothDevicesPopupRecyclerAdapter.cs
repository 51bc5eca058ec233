/*
 * RecyclerView adapter that draws Bluetooth device rows from the device collection held by the
 * chooser model inspector. The constructor resolves the inspector only when the top activity is a
 * live MvxActivity. Otherwise the inspector stays null, the items are null and the list shows zero
 * rows. Collection change events refresh the affected rows, and OnBindViewHolder fills each row
 * with the name, the address and a status that depends on the connection state. Click handling
 * goes to the view holder through the listener passed in.
 */
using System;
using System.Collections.Specialized;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.scale.api;
using MvvmCross.Platforms.Android.Views;
using Shared;

namespace com.mivalin.android.core
{
    public class BluetoothDevicesPopupRecyclerAdapter : RecyclerView.Adapter
    {
        // Bindings
        public IBluetoothDeviceChooserModelInspector deviceChooserModelInspector;
        /// <summary>
        /// The getter always reads the inspector's current collection instead of a stored field, so
        /// rows follow whatever collection the model holds.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SmartBluetoothDevice> items
        {
            get { return this.deviceChooserModelInspector?.Devices.Get(); }
            set
            {
                // With no inspector or no collection there is nothing to subscribe to or redraw.
                if (items == null)
                    return;
                // Removing the handler before adding it keeps it attached exactly once, even when
                // this setter runs repeatedly for the same collection. NotifyDataSetChanged then
                // redraws every row.
                items.CollectionChanged -= itemChanged;
                items.CollectionChanged += itemChanged;
                base.NotifyDataSetChanged();
            }
        }

        // Callbacks
        private IClickListener onItemSelected;
        public BluetoothDevicesPopupRecyclerAdapter(IClickListener onItemSelected = null)
        {
            this.onItemSelected = onItemSelected;

            // Last minute fix for weird crash on CI/nightly - new "PopUp"-related crash
            Activity m_Activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            // When this check returns early, the inspector is never resolved, so items stays null
            // and ItemCount reports 0.
            if (m_Activity == null || m_Activity.IsFinishing || !(m_Activity is MvxActivity))
                return;

            deviceChooserModelInspector = SmartResolver.GetInstance<IBluetoothDeviceChooserModelInspector>();
            this.items.CollectionChanged += itemChanged;
        }

        /// <summary>
        /// A null collection counts as an empty list.
        /// </summary>
        public override int ItemCount => items?.Count ?? 0;

        private void itemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only events that carry OldItems, such as replace or remove, trigger a row update
            // here. Pure additions are ignored by this handler.
            if (e.OldItems == null)
                return;

            foreach (var oldItem in e.OldItems)
            {
                SmartBluetoothDevice device = oldItem as SmartBluetoothDevice;
                // Each old item is located by reference in the current collection, and that
                // position is redrawn.
                this.NotifyItemChanged(items.IndexOf(device));
            }
        }

        // Create new views (invoked by the layout manager)
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflate the device row:
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.popup_bluetooth_devices_row, parent, false);

            // Create a ViewHolder to find and hold these view references, and 
            // register OnClick with the view holder:
            BluetoothDeviceViewHolder vh = new BluetoothDeviceViewHolder(itemView, this.onItemSelected);
            return vh;
        }

        // Fill in the contents of the device row (invoked by the layout manager):
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Requires position to lie within the current collection, which the layout manager
            // derives from ItemCount.
            var device = this.items[position];

            BluetoothDeviceViewHolder vh = holder as BluetoothDeviceViewHolder;
            Color blueColor = new Color(ContextCompat.GetColor(vh.deviceIconImageView.Context, Resource.Color.bluetoothChooserRowIconColor));
            vh.deviceIconImageView.Drawable?.SetColorFilter(blueColor, PorterDuff.Mode.SrcAtop);

            vh.deviceNameTextView.Text = device.name;
            vh.macAddressTextView.Text = device.address;

            // Status
            ViewStates statusVisibility = ViewStates.Invisible;
            // The connecting color is the default. Only CONNECTION_FAILED switches it to the
            // failed color.
            int textColorResId = ContextCompat.GetColor(vh.statusTextView.Context, Resource.Color.bluetoothChooserRowConnectingTextColor);

            // Any state other than connecting or failed hides the status text and keeps its space
            // with Invisible.
            if (device.state == DeviceConnectionState.CONNECTING)
            {
                statusVisibility = ViewStates.Visible;
                string connectText = LanguageUtils.LocalizedString("samplingChooserConnecting");
                vh.statusTextView.Text = connectText;
            }
            else if (device.state == DeviceConnectionState.CONNECTION_FAILED)
            {
                statusVisibility = ViewStates.Visible;
                vh.statusTextView.Text = LanguageUtils.LocalizedString("samplingChooserConnectionFailed");
                textColorResId = ContextCompat.GetColor(vh.statusTextView.Context, Resource.Color.bluetoothChooserRowFailedTextColor);
            }

            vh.statusTextView.SetTextColor(new Color(textColorResId));
            vh.statusTextView.Visibility = statusVisibility;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The handler is detached from the collection returned right now, which is the one the
            // setter and constructor subscribed to, provided the model has not swapped
            // collections.
            if (disposing && this.items != null)
            {
                this.items.CollectionChanged -= itemChanged;
            }
        }
    }
}
