/*
 * Shows a read-only dialog describing one scanned item: its image, name, average weight, standard
 * deviation, sample count and scanned barcode. The content view is inflated from the top activity
 * and filled in first. The dialog is then built on the UI thread, wired to the close button and
 * shown. Weights here are always formatted in kilograms, whatever unit the app is set to.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.MivaLin.Views.Converters;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
	public class ItemInfoView
	{
		public void Show(ScannedItem scannedItem)
		{
			Activity act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			int contentViewId = Resource.Layout.custom_alertdialog_item_info;
			View contentView = act.LayoutInflater.Inflate(contentViewId, null);

			ImageView itemIv = contentView.FindViewById<ImageView>(Resource.Id.itemImageView);
			SmartTextView itemDescriptionTextView = contentView.FindViewById<SmartTextView>(Resource.Id.itemDescriptionTextView);
			SmartPlaceHolderTextView avgWeightTitle = contentView.FindViewById<SmartPlaceHolderTextView>(Resource.Id.avgWeightTitle);
			SmartTextView avgWeightTextView = contentView.FindViewById<SmartTextView>(Resource.Id.avgWeightTextView);
			SmartPlaceHolderTextView stdTitle = contentView.FindViewById<SmartPlaceHolderTextView>(Resource.Id.stdTitle);
			TextView stdTextView = contentView.FindViewById<TextView>(Resource.Id.stdTextView);
			TextView samplesNumberTextView = contentView.FindViewById<TextView>(Resource.Id.samplesNumberTextView);
			TextView reliabilityScoreTextView = contentView.FindViewById<TextView>(Resource.Id.reliabilityScoreTextView);
			TextView scannedBarcodeTextView = contentView.FindViewById<TextView>(Resource.Id.scannedBarcodeTextView);
			SmartButton closeButton = contentView.FindViewById<SmartButton>(Resource.Id.closeButton);

			new ImageViewItemAssociator().associate(itemIv, scannedItem);
			itemDescriptionTextView.Text = new ItemNameConverter().Convert(scannedItem);
			// The weight signature can be null. In that case each use below falls back to 0 for
			// the weights and to an empty string for the sample count, so the dialog still opens
			// for an item without one.
			WeightSignatureDataExtender weightSignature = scannedItem.getWeightSignature();
			UnitOfMeasure unitOfMeasure = UnitOfMeasure.kg;
			string stringResourceKey = UnitOfMeasureUtils.GetUomStringResourceKey(unitOfMeasure);
			// Both titles take the unit key as a placeholder, so each label names the same unit
			// that its value below is formatted in.
			avgWeightTitle.PlaceHolderKey = new string[] { stringResourceKey };
			avgWeightTextView.Text = UnitOfMeasureUtils.GetDisplayableWeight(weightSignature?.avgWeight ?? 0, unitOfMeasure);
			stdTitle.PlaceHolderKey = new string[] { stringResourceKey };
			stdTextView.Text = UnitOfMeasureUtils.GetDisplayableWeight(weightSignature?.stdDev ?? 0, unitOfMeasure);
			samplesNumberTextView.Text = weightSignature?.vsc ?? "";
			scannedBarcodeTextView.Text = scannedItem.scannedBarcode.Data;
			
			act.RunOnUiThread(() =>
			{
				AlertDialog alertDialog = VersionCheck.GetBuilder(act);
				closeButton.SetOnClickListener(new OnClickListener(alertDialog.Dismiss));
				alertDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

				contentView.LayoutDirection = LayoutDirection.Locale;
				alertDialog.SetView(contentView);

				// This is checked again inside the UI-thread callback because the activity can
				// start finishing between the call and the callback. If it has, the dialog is not
				// shown.
				if (!act.IsFinishing)
				{
					alertDialog.Show();
				}
			});
		}
	}
}
