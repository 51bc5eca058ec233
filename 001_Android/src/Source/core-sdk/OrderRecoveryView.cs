/*
 * Shows a dialog with an error message and a QR code built from the given barcode data, closed by
 * its close button. The bitmap is generated before switching to the UI thread. There the dialog is
 * built and shown unless the activity is finishing.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Shared;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;

namespace com.mivalin.android.core
{
	public class OrderRecoveryView
	{
		public void Show(string barcodeData, SmartException e)
		{
			Activity activity = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			int contentViewId = Resource.Layout.custom_alertdialog_barcode;
			View contentView = activity.LayoutInflater.Inflate(contentViewId, null);

			TextView errorTV = contentView.FindViewById<TextView>(Resource.Id.popupBarcodeTV);
			TextView closeButton = contentView.FindViewById<TextView>(Resource.Id.popupBarcodeCloseBT);
			ImageView barcodeIV = contentView.FindViewById<ImageView>(Resource.Id.popupBarcodeIV);

			var smartBarcode = new SmartBarcode(barcodeData, BarcodeType.QRCode);
			var barcodeBitmap = new BarcodeGenerator().Generate(smartBarcode);
			// Only the exception's message is shown; its other fields are not used here.
			errorTV.Text = e.message;
			
			activity.RunOnUiThread(() =>
			{
				AlertDialog alertDialog = VersionCheck.GetBuilder(activity);
				   alertDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				closeButton.SetOnClickListener(new OnClickListener(()=>
				{
					alertDialog.Dismiss();
				}));
				barcodeIV.SetImageBitmap(barcodeBitmap);
				contentView.LayoutDirection = LayoutDirection.Locale;
				alertDialog.SetView(contentView);

				// Rechecked here because the activity can start finishing before the UI-thread
				// callback runs.
				if (!activity.IsFinishing)
				{
					alertDialog.Show();
				}
			});

		}
	}
}
