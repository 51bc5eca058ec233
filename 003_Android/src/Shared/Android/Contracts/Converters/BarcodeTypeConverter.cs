/*
 * Maps barcode types both ways between the contract enum and the device API enum, pairing each
 * symbology by name. Both directions fall back to Code128 for anything without a case, so a null,
 * ClientUnknown or unlisted value comes out as Code128 rather than failing. A round trip therefore
 * turns ClientUnknown into Code128.
 */
using System;
using Shared.MivaLin.Contracts.Model;


namespace Shared.MivaLin.Contracts.Converters {
	public class BarcodeTypeConverter {
		/// <summary>
		/// The parameter is nullable so callers can pass an absent type; null skips the switch and
		/// lands on the Code128 fallback.
		/// </summary>
		public com.mivalin.devices.api.BarcodeType Convert (BarcodeTypeContract? barcodeTypeContract) {
			if (barcodeTypeContract != null) {
				switch (barcodeTypeContract) {
				// ClientUnknown leaves the switch and reaches the fallback below, giving the same
				// result as null or any value without a case.
				case BarcodeTypeContract.ClientUnknown:
					break;
				case BarcodeTypeContract.Code128:
					return com.mivalin.devices.api.BarcodeType.Code128;
				case BarcodeTypeContract.DataMatrix:
					return com.mivalin.devices.api.BarcodeType.DataMatrix;
				case BarcodeTypeContract.DataBar14:
					return com.mivalin.devices.api.BarcodeType.DataBar14;
				case BarcodeTypeContract.DataBarExpanded:
					return com.mivalin.devices.api.BarcodeType.DataBarExpanded;
				case BarcodeTypeContract.DataBarLimited:
					return com.mivalin.devices.api.BarcodeType.DataBarLimited;
				case BarcodeTypeContract.EAN13:
					return com.mivalin.devices.api.BarcodeType.EAN13;
				case BarcodeTypeContract.EAN8:
					return com.mivalin.devices.api.BarcodeType.EAN8;
				case BarcodeTypeContract.ITF:
					return com.mivalin.devices.api.BarcodeType.ITF;
				case BarcodeTypeContract.QR:
					return com.mivalin.devices.api.BarcodeType.QR;
				case BarcodeTypeContract.UPCA:
					return com.mivalin.devices.api.BarcodeType.UPCA;
				case BarcodeTypeContract.UPCE:
					return com.mivalin.devices.api.BarcodeType.UPCE;
				case BarcodeTypeContract.Pdf417:
					return com.mivalin.devices.api.BarcodeType.Pdf417;
				}
			}
			// Shared fallback for null, ClientUnknown and unmatched values; for example,
			// Convert(null) returns Code128.
			return com.mivalin.devices.api.BarcodeType.Code128;
		}

		public BarcodeTypeContract Convert (com.mivalin.devices.api.BarcodeType barcodeType) {
			switch (barcodeType) {
			case com.mivalin.devices.api.BarcodeType.Code128:
				return BarcodeTypeContract.Code128;
			case com.mivalin.devices.api.BarcodeType.DataMatrix:
				return BarcodeTypeContract.DataMatrix;
			case com.mivalin.devices.api.BarcodeType.DataBar14:
				return BarcodeTypeContract.DataBar14;
			case com.mivalin.devices.api.BarcodeType.DataBarExpanded:
				return BarcodeTypeContract.DataBarExpanded;
			case com.mivalin.devices.api.BarcodeType.DataBarLimited:
				return BarcodeTypeContract.DataBarLimited;
			case com.mivalin.devices.api.BarcodeType.EAN13:
				return BarcodeTypeContract.EAN13;
			case com.mivalin.devices.api.BarcodeType.EAN8:
				return BarcodeTypeContract.EAN8;
			case com.mivalin.devices.api.BarcodeType.ITF:
				return BarcodeTypeContract.ITF;
			case com.mivalin.devices.api.BarcodeType.QR:
				return BarcodeTypeContract.QR;
			case com.mivalin.devices.api.BarcodeType.UPCA:
				return BarcodeTypeContract.UPCA;
			case com.mivalin.devices.api.BarcodeType.UPCE:
				return BarcodeTypeContract.UPCE;
			case com.mivalin.devices.api.BarcodeType.Pdf417:
				return BarcodeTypeContract.Pdf417;
			}

			// Any device value without a case above also becomes Code128, so a symbology must
			// appear in both switches to map to itself.
			return BarcodeTypeContract.Code128;
		}
	}
}
