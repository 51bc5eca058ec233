/*
 * Maps barcode entry actions between the contract enum and the model enum in both directions,
 * matching values by name.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BarcodeEntryActionConverter
    {
        public BarcodeEntryAction Convert(BarcodeEntryActionContract barcodeEntryActionContract)
        {
            switch (barcodeEntryActionContract)
            {
                case BarcodeEntryActionContract.KEYED: {
                    return BarcodeEntryAction.KEYED;
                }
                case BarcodeEntryActionContract.SELECTED: {
                    return BarcodeEntryAction.SELECTED;
                }
                // Any value other than KEYED or SELECTED falls to SCANNED, including SCANNED
                // itself and any undefined number cast to the enum, so this never throws.
                default:
                    return BarcodeEntryAction.SCANNED;
            }
        }

        public BarcodeEntryActionContract Convert(BarcodeEntryAction barcodeEntryAction)
        {
            switch (barcodeEntryAction)
            {
                case BarcodeEntryAction.KEYED: {
                    return BarcodeEntryActionContract.KEYED;
                }
                case BarcodeEntryAction.SELECTED: {
                    return BarcodeEntryActionContract.SELECTED;
                }
                // The reverse direction uses the same fallback: every model value except KEYED and
                // SELECTED becomes SCANNED.
                default:
                    return BarcodeEntryActionContract.SCANNED;
            }
        }
    }
}
