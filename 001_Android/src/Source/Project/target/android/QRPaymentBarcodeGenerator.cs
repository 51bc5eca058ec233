/*
 * Builds a QR code bitmap and a display string from the current order's id, which is read from the
 * transaction lifecycle manager that is resolved on each call.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Shared;
using Android.Graphics;
using com.mivalin.android.core.sdk;
using com.mivalin.devices.api;

namespace com.mivalin.android.core
{
	public class QRPaymentBarcodeGenerator : IPaymentBarcodeGenerator
	{
		public Bitmap GenerateBarcode()
		{
			var barcodeGenerator = new BarcodeGenerator();

			var lifeCycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			var orderId = lifeCycleManager.GetSmartOrder().id.ToString();

			// The id is padded to ten characters: 42 becomes "0000000042", and the encoded text
			// becomes "1230000000042123". Ids of ten or more characters are left as they are.
			while(orderId.Length < 10){ orderId = "0" + orderId; }
			var barcodeToGenerate = "123" + orderId + "123"; 

			var barcode = new SmartBarcode(barcodeToGenerate, BarcodeType.QRCode);
			var bitmap = barcodeGenerator.Generate(barcode);

			return bitmap;
		}

		public string GetBarcodeToShow()
		{
			var lifeCycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
			var orderId = lifeCycleManager.GetSmartOrder().id;

			// The shown text is the bare id, without padding or the "123" parts.
			var barcodeToShow = $"{orderId}";

			return barcodeToShow;
		}

		public bool isSquare()
		{
			return true;
		}

	}
}
