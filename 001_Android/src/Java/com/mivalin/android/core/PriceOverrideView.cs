/*
 * Shows a modal dialog for entering a replacement unit price for a scanned item, next to a
 * read-only display of its current price. The views are inflated, styled and filled on the calling
 * thread, then the dialog is built, wired and shown on the top activity's UI thread. Confirm
 * parses the entered text and calls approveAction only for a positive value; either button
 * dismisses the dialog. The dismiss listener then tells onDismiss whether a price was approved.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Animation;
using Android.Hardware;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using Android.Text.Style;
using Android.Text;
using Android.Util;
using com.mivalin.android.core.sdk;
using Shared;
using Shared.MivaLin.Views.Converters;

namespace com.mivalin.android.core
{
	public class PriceOverrideView
	{
		public void Show(ScannedItem item, Action<ScannedItem, double> approveAction, Action<bool> onDismiss)
		{
			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();

			var contentView = act.LayoutInflater.Inflate(Resource.Layout.custom_dialog_override_price, null);

			var priceOverrideTitleTextView = contentView.FindViewById<SmartScalableTextView>(Resource.Id.priceOverrideTitleTextView);
			var currentPriceTitleTextView = contentView.FindViewById<SmartScalableTextView>(Resource.Id.currentPriceTitleTextView);
			var currentPriceValueTextView = contentView.FindViewById<SmartCurrencyTextView>(Resource.Id.currentPriceValueTextView);
			var newPriceTitleTextView = contentView.FindViewById<SmartScalableTextView>(Resource.Id.newPriceTitleTextView);
			var newPriceValueEditText = contentView.FindViewById<EditText>(Resource.Id.newPriceValueEditText);

			var confirmButton = contentView.FindViewById<SmartButton>(Resource.Id.confirmButton);
			var cancelButton = contentView.FindViewById<SmartButton>(Resource.Id.cancelButton);

			// The price title, input field and buttons get one font setting (false), while the
			// dialog title and current price value get the other (true).
			var fieldsList = new List<View> { currentPriceTitleTextView, newPriceTitleTextView, newPriceValueEditText, confirmButton, cancelButton };
			var titlesList = new List<View> { priceOverrideTitleTextView, currentPriceValueTextView };

			FontsManager.Instance.overrideFonts(titlesList, true);
			FontsManager.Instance.overrideFonts(fieldsList, false);

			currentPriceValueTextView.Money = item.unitPrice;

			act.RunOnUiThread(() => {

				AlertDialog dialog = VersionCheck.GetBuilder(act);
				// Both the confirm handler and the dismiss listener capture this flag. Confirm
				// sets it before calling Dismiss, so the listener reports true; the listener then
				// resets it to false.
				bool didConfirm = false;

				dialog.SetOnDismissListener(new DialogOnDismissListener(() => { onDismiss?.Invoke(didConfirm); didConfirm = false; }));

				confirmButton.SetOnClickListener(new OnClickListener(() => {
					var newPriceValueString = newPriceValueEditText.Text;
					var newPriceValue = SmartCurrency.SmartDecimalParse(newPriceValueString);
					// Input of zero or less (for example "0" or "-5") skips approval but still
					// dismisses the dialog, so onDismiss receives false.
					if (newPriceValue > 0)
					{
						approveAction.Invoke(item, Convert.ToDouble(newPriceValue));
						didConfirm = true;
					}

					dialog.Dismiss();
				}));

				cancelButton.SetOnClickListener(new OnClickListener(() => dialog.Dismiss()));

				// Taps outside the dialog don't close it; the two buttons are the expected way
				// out.
				dialog.SetCanceledOnTouchOutside(false);

				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
				dialog.SetView(contentView);

				// Showing a dialog on an activity that is finishing is skipped, and no dismiss
				// callback fires in that case.
				if (!act.IsFinishing)
				{
					dialog.Show();
				}
			});
		}
	}
}
