/*
 * Lightweight scanned item with an activation code. Barcode, type, quantity, entry method, item
 * type, sale price, actions and optional weight go to SimpleScannedItemContract.
 */
using com.mivalin.devices.api;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class OnlineSimpleScannedItemContract : SimpleScannedItemContract
    {
        /// <summary>
        /// Barcode identifying the specific item
        /// </summary>
        public string activationCode { get; set; }

        public OnlineSimpleScannedItemContract() { }

        /// <summary>
        /// activationCode comes first here, and weight defaults to null. barcodeType is the device
        /// API's BarcodeType, not BarcodeTypeContract.
        /// </summary>
        public OnlineSimpleScannedItemContract(string activationCode, string scannedBarcode, BarcodeType barcodeType, int quantity, 
                                                BarcodeEntryMethodContract entryMethodContract, ScannedItemTypeContract type, 
                                                SalePriceContract salePrice, List<ActionContract> actions, double? weight = null)
                                                : base(scannedBarcode, barcodeType, quantity, entryMethodContract, type, salePrice, actions, weight)
        {
            this.activationCode = activationCode;
        }
    }
}
