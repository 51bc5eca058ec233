/*
 * Simple scanned item contract that also carries the id of its bundle, a description and an
 * itemId, which are set here rather than in the base class.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Model
{
    public class SimpleBundledScannedItemContract : SimpleScannedItemContract
    {
        /// <summary>
        /// Not nullable, so the parameterless constructor leaves it at 0.
        /// </summary>
        public long bundleId { get; set; }
        public ItemDescriptionContract description { get; set; }
        public string itemId { get; set; }
        public SimpleBundledScannedItemContract() : base()
        {
        }

        /// <summary>
        /// weight defaults to null. Barcode, barcode type, quantity, entry method, item type, sale
        /// price, actions and weight go to the base constructor.
        /// </summary>
        public SimpleBundledScannedItemContract(long bundleId, string scannedBarcode, BarcodeType barcodeType, int quantity,
            BarcodeEntryMethodContract entryMethodContract, ScannedItemTypeContract type, string itemId,
            ItemDescriptionContract description, SalePriceContract salePrice, List<ActionContract> actions, double? weight = null)
            : base(scannedBarcode, barcodeType, quantity, entryMethodContract, type, salePrice, actions, weight)
        {
            this.bundleId = bundleId;
            this.description = description;
            this.itemId = itemId;
        }
    }
}
