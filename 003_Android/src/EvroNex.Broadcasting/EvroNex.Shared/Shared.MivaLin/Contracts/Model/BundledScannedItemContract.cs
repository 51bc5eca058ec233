/*
 * Scanned item contract that adds the id of the bundle the item belongs to; every other field is
 * passed through to ScannedItemContract.
 */
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared.MivaLin.Contracts.Model
{
    public class BundledScannedItemContract : ScannedItemContract
    {
        /// <summary>
        /// Nullable: the parameterless constructor leaves it null, while the full constructor
        /// always sets a value because its parameter is a plain long.
        /// </summary>
        public long? bundleId { get; set; }
        public BundledScannedItemContract() : base()
        {
        }

        /// <summary>
        /// The base call reorders arguments: itemId goes right after barcodeType, and actions come
        /// before description and identifiers. When editing, match the base signature, not this
        /// one.
        /// </summary>
        public BundledScannedItemContract(long? id, string scannedBarcode, BarcodeTypeContract? barcodeType,
            int quantity, double weight, List<PromotionContract> promotions, List<PriceReductionRewardContract> rewards,
            DepositContract depositItem, bool hasDeposit, bool tagged, double ageRestrictionValue,
            SalePriceContract salePrice, BarcodeEntryMethodContract entryMethod, ScannedItemTypeContract type,
            ReliabilityContract? reliability, List<ItemIdentifierContract> identifiers, ItemDescriptionContract description,
            List<ItemDataExtenderContract> dataExtenders, string itemId, WeightSignatureDataExtenderContract effectiveWeightSignature,
            WeightSignatureDataExtenderContract weightSignature, List<ActionContract> actions, long bundleId) : base(id,
            scannedBarcode, barcodeType, itemId, quantity, weight, promotions, rewards, depositItem, hasDeposit, tagged, ageRestrictionValue,
            salePrice, entryMethod, type, reliability, actions, description, identifiers, effectiveWeightSignature, weightSignature, dataExtenders)
        {
            this.bundleId = bundleId;
        }
    }
}
