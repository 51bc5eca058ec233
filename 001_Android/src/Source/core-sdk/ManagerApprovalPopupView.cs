/*
 * Shows a cancelable dialog holding a QR code built from an approval payload for a given user id.
 * Show(userId, onDismiss) stores both values before calling the base Show. The base Show must run
 * onInflateView before onCreateDialog, because onCreateDialog uses the view fields. The payload
 * comes from the registered barcoder and is drawn to a bitmap in the image view. Closing the
 * dialog calls onDismiss.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared;
using Shared.MivaLin.Tools.Barcoder;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;

namespace com.mivalin.android.core
{
	public class ManagerApprovalPopupView : AlertDialogBase
	{
		SmartScalableTextView titleTextView;
		SmartScalableTextView descriptionTextView;
		ImageView barcodeImageView;
		SmartButton closeButton;
		CardView containerCardView;
		/// <summary>
		/// This must be set before the base Show runs, since the QR code is generated from it while
		/// the dialog is being created.
		/// </summary>
		long userId = 0;
		System.Action onDismiss;

		public void Show(long userId, System.Action onDismiss)
		{
			this.userId = userId;
			this.onDismiss = onDismiss;
			Show();
		}

		protected override int getViewResourceId()
		{
			return Resource.Layout.view_manager_approval_popup;
		}

		protected override void onInflateView(View view)
		{
			titleTextView = view.FindViewById<SmartScalableTextView>(Resource.Id.titleTextView);
			descriptionTextView = view.FindViewById<SmartScalableTextView>(Resource.Id.descriptionTextView);
			barcodeImageView = view.FindViewById<ImageView>(Resource.Id.barcodeImageView);
			closeButton = view.FindViewById<SmartButton>(Resource.Id.closeButton);
			containerCardView = view.FindViewById<CardView>(Resource.Id.topCardView);
		}

		protected override void onCreateDialog(AlertDialog dialog)
		{
			generateApprovalQRCode();
			// Gives the card a corner radius of 10 dp, converted to pixels for the current screen
			// density.
			containerCardView.Radius = (float)DpiToPixelConverter.Convert(10f);
			dialog.SetOnDismissListener(new DialogOnDismissListener(onDismiss));
			closeButton.SetOnClickListener(new OnClickListener(dialog.Dismiss));
			List<View> viewsToOverrideFontOnDialog = new List<View> { titleTextView, closeButton};
			FontsManager.Instance.overrideFont(descriptionTextView);
			FontsManager.Instance.overrideFonts(viewsToOverrideFontOnDialog, true);
		}

		protected override bool cancelable()
		{
			return true;
		}

		void generateApprovalQRCode()
		{
			var barcodeData = SmartResolver.GetInstance<IManagerApprovalBarcoder>().generate(userId);
			var barcodeBitmap = new BarcodeGenerator().Generate(new SmartBarcode((barcodeData), BarcodeType.QRCode));
			barcodeImageView.SetImageBitmap(barcodeBitmap);
		}
	}
}
