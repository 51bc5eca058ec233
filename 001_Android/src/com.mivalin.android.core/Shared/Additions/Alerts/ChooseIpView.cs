/*
 * Shows a dialog on the top activity where the user enters a host as "ip:port", chooses whether to
 * keep it, and then approves or cancels. Views are inflated and filled in on the calling thread.
 * The dialog builder, the button handlers and the show call run inside RunOnUiThread. Approve is
 * enabled only for text that splits on ':' into exactly two non-empty parts. Approving runs
 * approveCallback and then onDismiss on a background task, while cancelling calls only onDismiss.
 */
using Android.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Views.InputMethods;
using Shared;
using com.mivalin.android.core.sdk;
using System.Collections.Generic;
using Android.App;
using Android.Graphics.Drawables;
using Android.Graphics;
using System;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace com.mivalin.android.core
{
	public class ChooseIpView
	{
		public void Show(ChooseIpPrefs prefs, Action<string, int, bool> approveCallback, Action onDismiss)
		{
			Activity act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			View contentView = act.LayoutInflater.Inflate(Resource.Layout.dialog_choose_ip_view, null);

			var ipEditText = contentView.FindViewById<EditText>(Resource.Id.ipEditText);
			var approveButton = contentView.FindViewById<SmartButton>(Resource.Id.approveButton);
			var cacnelButton = contentView.FindViewById<SmartButton>(Resource.Id.cacnelButton);
			var saveIpCheckbox = contentView.FindViewById<SmartCheckBox>(Resource.Id.saveIpCheckbox);
			var invalidIpTextView = contentView.FindViewById<SmartTextView>(Resource.Id.invalidIpTextView);

			var fontManager = FontsManager.Instance;
			var viewsForOverrideFont = new List<View>();
			viewsForOverrideFont.Add(ipEditText);
			viewsForOverrideFont.Add(approveButton);
			viewsForOverrideFont.Add(cacnelButton);
			viewsForOverrideFont.Add(saveIpCheckbox);
			fontManager.overrideFonts(viewsForOverrideFont, false);
			fontManager.overrideFont(invalidIpTextView, true);


			var onIpEditTextChangeListeber = new OnEditTextChangeListener();
			onIpEditTextChangeListeber.afterTextChanged((editable) =>
			{
				var text = editable.ToString();
				var ipPort = text.Split(':');
				var isIpEntered = ipPort.Length == 2 && !string.IsNullOrEmpty(ipPort[0]) && !string.IsNullOrEmpty(ipPort[1]);
				var approveButtonAlpha = isIpEntered ? 1.0f : 0.5f;
				approveButton.Alpha = approveButtonAlpha;
				approveButton.Clickable = isIpEntered;
			});
			// The listener is attached before the text is assigned below, so the prefilled value
			// sets the initial button state.
			ipEditText.AddTextChangedListener(onIpEditTextChangeListeber);

			var prevHost = prefs != null ? prefs.ipAddress + ":" + (prefs.port != 0 ? prefs.port.ToString() : "") : "";
			ipEditText.Text = prevHost;
			ipEditText.SetSelection(ipEditText.Text.Length);

			// The box is pre-checked only for stored prefs not marked invalid, and the invalid
			// label shows only when prefs exist and are marked invalid.
			saveIpCheckbox.Checked = prefs != null && !prefs.isInvalid;
			invalidIpTextView.Visibility = prefs == null ? ViewStates.Gone : (prefs.isInvalid ? ViewStates.Visible : ViewStates.Gone);


			act.RunOnUiThread(() =>
			{
				var dialog = VersionCheck.GetBuilder(act);

				approveButton.SetOnClickListener(new OnClickListener(() =>
				{
					var text = ipEditText.Text;
					string[] ipPort = text.Split(':');
					// Text that does not split into exactly two parts makes the click do nothing,
					// and the dialog stays open.
					if (ipPort.Length == 2)
					{
						string ip = ipPort[0];
						string p = ipPort[1];
						// The parse result is not checked, so a non-numeric port reaches the
						// callback as 0.
						int.TryParse(p, out int port);

						// Both callbacks run off the UI thread, with onDismiss after
						// approveCallback; the dialog is dismissed without waiting for them.
						Task.Run(() =>
						{
							approveCallback?.Invoke(ip, port, saveIpCheckbox.Checked);
							onDismiss?.Invoke();
						});
						dialog.Dismiss();
					}
				}));
				cacnelButton.SetOnClickListener(new OnClickListener(() =>
				{
					dialog.Dismiss();
					onDismiss?.Invoke();
				}));

				dialog.SetOnShowListener(new DialogOnShowListener(() =>
				{
					// Focus and the soft keyboard are requested only once the dialog is actually
					// shown.
					act.RunOnUiThread(() =>
					{
						ipEditText.RequestFocus();
						act.GetSystemService(Context.InputMethodService);
						var inputMethodManager = (InputMethodManager)act.GetSystemService(Context.InputMethodService);
						inputMethodManager.ShowSoftInput(ipEditText, ShowFlags.Implicit);
					}
					);
				}));

				dialog.SetCanceledOnTouchOutside(false);
				dialog.SetView(contentView);
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;

				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				// If the activity is finishing, nothing is shown and neither callback ever runs.
				if (!act.IsFinishing)
				{
					dialog.Show();
				}
			});
		}
	}
}
