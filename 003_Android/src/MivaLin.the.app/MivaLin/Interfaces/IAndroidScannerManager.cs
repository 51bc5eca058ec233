/*
 * Android scanner manager. Initialize takes barcode types, a RelativeLayout for the scanner, the
 * check-digit flag and an optional delay flag. AddManualBarcodeButton adds a manual-entry button
 * to a parent view, with an optional department item action and an optional dismiss callback.
 */
using System.Collections.Generic;
using Android.Widget;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core.sdk
{
	public interface IAndroidScannerManager : IScannerManager
	{

		void Initialize(List<BarcodeType> barcodeTypes, RelativeLayout scanLayout, bool shouldRemoveCheckDigit, bool delayScanner = false);
		void AddManualBarcodeButton(Android.Views.ViewGroup parent, DepartmentItemAction departmentItemActions = null, System.Action<bool> onDismissCompletion = null);

	}
}
