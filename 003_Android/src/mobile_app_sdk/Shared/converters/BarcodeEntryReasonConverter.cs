/*
 * Maps barcode entry reasons between the contract and model enums in both directions, matching
 * values by name.
 */
using System;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BarcodeEntryReasonConverter
    {
        public BarcodeEntryReason Convert(BarcodeEntryReasonContract barcodeEntryReasonContract)
        {
            switch (barcodeEntryReasonContract)
            {
                case BarcodeEntryReasonContract.RECOMMENDATION: {
                    return BarcodeEntryReason.RECOMMENDATION;
                }
                case BarcodeEntryReasonContract.OPERATOR: {
                    return BarcodeEntryReason.OPERATOR;
                }
                // RECOMMENDATION and OPERATOR map one to one. Everything else, ORDER and any
                // undefined number cast to the enum alike, becomes ORDER, so the mapping never
                // throws.
                default:
                    return BarcodeEntryReason.ORDER;
            }
        }

        public BarcodeEntryReasonContract Convert(BarcodeEntryReason barcodeEntryReason)
        {
            switch (barcodeEntryReason)
            {
                case BarcodeEntryReason.RECOMMENDATION: {
                    return BarcodeEntryReasonContract.RECOMMENDATION;
                }
                case BarcodeEntryReason.OPERATOR: {
                    return BarcodeEntryReasonContract.OPERATOR;
                }
                // The reverse direction follows the same rule and defaults to ORDER.
                default:
                    return BarcodeEntryReasonContract.ORDER;
            }
        }
    }
}
