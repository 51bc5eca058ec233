/*
 * Shows the Bluetooth device chooser popup and keeps it in sync with the chooser model inspector.
 * Show inflates the layout, attaches the recycler adapter and registers observers for title,
 * subtitle, Bluetooth-disabled state, selection permission and the device list. The observer
 * callbacks update the views, and a shared helper switches between the list and an instruction
 * message. Closing the dialog, either through the cancel button or through the action handed to
 * dismissInvoker, runs one cleanup that unregisters every observer, drops the adapter and calls
 * onDismiss.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using MvvmCross.Platforms.Android.Views;
using com.mivalin.devices.scale.api;
using Android.Support.V4.Content;

namespace com.mivalin.android.core
{
    public class BluetoothDevicesPopupView
    {
        private IBluetoothDeviceChooserModelInspector modelInspector;

        private TextView titleTextView;
        private TextView subtitleTextView;
        private SmartTextView instructionTextView;
        private SmartButton cancelButton;
        private RecyclerView recycler;
        private BluetoothDevicesPopupRecyclerAdapter adapter;

        private ViewPropertyAnimator animator;
        private bool canSelectRow;
        /// <summary>
        /// onRowSelected receives the row position. dismissInvoker, when given, receives an action
        /// that the caller can invoke later to close the popup from outside.
        /// </summary>
        public void Show(System.Action<int> onRowSelected, System.Action onDismiss = null, System.Action<System.Action> dismissInvoker = null)
        {
            Android.App.Activity act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            // No popup and no observers are created when there is no live activity, and no
            // callbacks fire.
            if (act == null || act.IsFinishing)
                return;

            modelInspector = SmartResolver.GetInstance<IBluetoothDeviceChooserModelInspector>();
            View contentView = act.LayoutInflater.Inflate(Resource.Layout.popup_bluetooth_devices, null);
            titleTextView = contentView.FindViewById<TextView>(Resource.Id.titleTv);
            subtitleTextView = contentView.FindViewById<TextView>(Resource.Id.subtitleTv);
            instructionTextView = contentView.FindViewById<SmartTextView>(Resource.Id.instructionTextView);
            cancelButton = contentView.FindViewById<SmartButton>(Resource.Id.cancelButton);
            recycler = contentView.FindViewById<RecyclerView>(Resource.Id.recycler);
            // Taps are ignored until the model's ItemSelectionEnabed observer turns selection on.
            canSelectRow = false;

            RecyclerClickListener itemClickListener = new RecyclerClickListener((view, position) => {
                if (!canSelectRow)
                    return;

                onRowSelected?.Invoke(position);
            }, null);

            adapter = new BluetoothDevicesPopupRecyclerAdapter(itemClickListener);
            recycler.SetAdapter(adapter);
            recycler.SetLayoutManager(new LinearLayoutManager(recycler.Context));

            // Only the Changing animation is disabled, so centerView still animates children
            // appearing and disappearing, such as the recycler and the instruction text, but not
            // resizes.
            var transition = new Android.Animation.LayoutTransition();
            transition.DisableTransitionType(Android.Animation.LayoutTransitionType.Changing);
            ViewGroup centerView = contentView.FindViewById<ViewGroup>(Resource.Id.centerView);
            centerView.LayoutTransition = transition;

            // Observers
            var titleObserver = modelInspector.Title.RegisterObserver(new Observer<string>(modelInspector.Title.Get(), this.SetTitle));
            var subtitleObserver = modelInspector.Subtitle.RegisterObserver(new Observer<string>(modelInspector.Subtitle.Get(), this.SetSubtitle));
            var bluetoothDisabledObserver = modelInspector.IsBluetoothDisabled.RegisterObserver(new Observer<bool>(modelInspector.IsBluetoothDisabled.Get(), this.SetPowerDisabled));
            var itemSelectionEnabledObserver = modelInspector.ItemSelectionEnabed.RegisterObserver(new Observer<bool>(modelInspector.ItemSelectionEnabed.Get(), this.SetItemSelectionEnabled));
            var devicesObserver = modelInspector.Devices.RegisterObserver(new Observer<ObservableCollection<SmartBluetoothDevice>>(modelInspector.Devices.Get(), this.SetDevices));

            List<View> fontViews = new List<View>();
            fontViews.Add(subtitleTextView);
            fontViews.Add(instructionTextView);
            fontViews.Add(cancelButton);
            FontsManager.Instance.overrideFonts(fontViews, false);
            FontsManager.Instance.overrideFont(titleTextView, true);

            // Cleanup pairs each observer registered above with its unregistration. Clearing the
            // adapter makes later SetDevices calls skip it.
            System.Action dismissAction = () =>
            {
                modelInspector.Title.UnregisterObserver(titleObserver);
                modelInspector.Subtitle.UnregisterObserver(subtitleObserver);
                modelInspector.IsBluetoothDisabled.UnregisterObserver(bluetoothDisabledObserver);
                modelInspector.ItemSelectionEnabed.UnregisterObserver(itemSelectionEnabledObserver);
                modelInspector.Devices.UnregisterObserver(devicesObserver);
                this.adapter = null;

                onDismiss?.Invoke();
            };
            // Assigned inside the UI-thread block below, so the external dismiss action can tell
            // whether a dialog exists and is showing.
            Android.App.AlertDialog shownDialog = null;
            dismissInvoker?.Invoke(() => act.RunOnUiThread(() =>
            {
                // A showing dialog is dismissed, which runs dismissAction through the listener. If
                // no dialog is showing, cleanup runs directly, so it happens in both cases.
                if (shownDialog != null && shownDialog.IsShowing)
                    shownDialog.Dismiss();
                else
                    dismissAction?.Invoke();
            }));
            DialogOnDismissListener dismissListener = new DialogOnDismissListener(dismissAction);

            // Show dialog
            act.RunOnUiThread(() =>
            {
                Android.App.AlertDialog dialog = VersionCheck.GetBuilder(act);
                shownDialog = dialog;
                dialog.SetOnDismissListener(dismissListener);
                dialog.SetCanceledOnTouchOutside(false);
                cancelButton.SetOnClickListener(new OnClickListener(() => dialog.Dismiss()));
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                contentView.LayoutDirection = LayoutDirection.Locale;
                dialog.SetView(contentView);
                // The activity can start finishing before this posted block runs, so it is checked
                // again just before showing.
                if (!act.IsFinishing)
                    dialog.Show();
            });
        }

        private void SetTitle(string title)
        {
            this.titleTextView.Text = title;
        }

        /// <summary>
        /// Null or empty text collapses the subtitle with Gone. The visibility is assigned only
        /// when it actually changes.
        /// </summary>
        private void SetSubtitle(string subtitle)
        {
            Android.Views.ViewStates desiredVisibility = string.IsNullOrEmpty(subtitle) ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
            if (this.subtitleTextView.Visibility != desiredVisibility)
                this.subtitleTextView.Visibility = desiredVisibility;

            this.subtitleTextView.Text = subtitle;
        }

        /// <summary>
        /// The flag itself is not used here. The helper rereads the disabled state from the model.
        /// </summary>
        private void SetPowerDisabled(bool disabled)
        {
            this.setRecyclerAndInstructionMessage();
        }
        private void SetItemSelectionEnabled(bool enabled)
        {
            this.canSelectRow = enabled;
        }

        private void SetDevices(ObservableCollection<SmartBluetoothDevice> devices)
        {
            this.setRecyclerAndInstructionMessage();
            // The adapter is null after dismissal, so late device updates leave it untouched.
            if (adapter != null)
                adapter.items = devices;
        }

        private void setRecyclerAndInstructionMessage()
        {
            // Requires the model's device collection to be non-null.
            bool isFoundDevice = modelInspector.Devices.Get().Count > 0;
            if (!isFoundDevice)
            {
                recycler.Visibility = ViewStates.Gone;

                // With no devices, the message depends on the disabled flag: "disabled" when
                // Bluetooth is off, "no items" otherwise.
                if (this.modelInspector.IsBluetoothDisabled.Get())
                    instructionTextView.Key = "bluetoothChooserInstructionDisabled";
                else
                    instructionTextView.Key = "bluetoothChooserInstructionNoItems";
                // While scanning, the instruction is hidden as well. For example, zero devices
                // while scanning hides both the list and the message.
                instructionTextView.Visibility = modelInspector.IsScanning.Get() ? ViewStates.Gone : ViewStates.Visible;

                return;
            }

            instructionTextView.Visibility = ViewStates.Gone;
            recycler.Visibility = ViewStates.Visible;
        }
    }
}
