/*
 * Barcode symbologies, plus the INVALID_BARCODE and NONE markers; UPC_A, CODE128 and QRCode are
 * aliases of existing values.
 */
namespace com.mivalin.devices.api
{
	public enum BarcodeType
	{
		Code128,
		DataMatrix,
		DataBar14,
		DataBarExpanded,
		DataBarLimited,
		EAN13,
		EAN8,
		ITF,
		QR,
		UPCA,
		UPCE,
		Pdf417,
		Code39,
		BOOKLANDEAN,
		INVALID_BARCODE,
		NONE,
		UPC_A = UPCA,
		CODE128 = Code128,
		QRCode = QR
	}
}
