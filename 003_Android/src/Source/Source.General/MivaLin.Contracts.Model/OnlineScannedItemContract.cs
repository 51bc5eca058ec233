/*
 * Scanned order item with an activation code added. All other item data, from prices and
 * promotions to weight signatures and data extenders, is held by ScannedItemContract.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class OnlineScannedItemContract : ScannedItemContract
    {
        /// <summary>
        /// Activation barcode of exceptional item for online distribution
        /// </summary>
        public string activationCode { get; set; }

        /// <summary>
        /// Leaves activationCode null and the base fields at their defaults.
        /// </summary>
        public OnlineScannedItemContract() { }

        /// <summary>
        /// Parameter order is not the base's: this takes itemId before scannedBarcode, while the
        /// base call passes scannedBarcode, barcodeType, then itemId, so the two swap position.
        /// activationCode sits between reliability and actions and is the only value kept here.
        /// </summary>
        public OnlineScannedItemContract(long? id, string itemId, string scannedBarcode, BarcodeTypeContract? barcodeType, int quantity, double weight, 
                                            List<PromotionContract> promotions, List<PriceReductionRewardContract> rewards, DepositContract depositItem,
                                            bool hasDeposit, bool tagged, double ageRestrictionValue, SalePriceContract salePrice, 
                                            BarcodeEntryMethodContract entryMethod, ScannedItemTypeContract type, ReliabilityContract? reliability, string activationCode,
                                            List<ActionContract> actions, ItemDescriptionContract description, List<ItemIdentifierContract> identifiers,
                                            WeightSignatureDataExtenderContract effectiveWeightSignature, WeightSignatureDataExtenderContract weightSignature,
                                            List<ItemDataExtenderContract> dataExtenders) : 
                                            base(id, scannedBarcode, barcodeType, itemId, quantity, weight, promotions, rewards, depositItem, hasDeposit, 
                                                    tagged, ageRestrictionValue, salePrice, entryMethod, type, reliability, actions, 
                                                    description, identifiers, effectiveWeightSignature, weightSignature, dataExtenders)
        {
            this.activationCode = activationCode;
        }
    }
}
