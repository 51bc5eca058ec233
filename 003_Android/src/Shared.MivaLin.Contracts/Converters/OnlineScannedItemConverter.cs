/*
 * Builds an OnlineScannedItem model from an OnlineScannedItemContract, converting one way only.
 * The constructor creates one helper converter per nested part. Convert then passes each contract
 * field through its helper, in the order the OnlineScannedItem constructor expects. The
 * ScannedItemsConverter handed in is kept only by the reward converter. The item data extender
 * converter comes from SmartResolver instead of being created here.
 */
using com.mivalin.android.core.sdk.MivaLin.Model;
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class OnlineScannedItemConverter
    {
        /// <summary>
        /// Protected so derived converters can reuse or replace the helpers set up in the
        /// constructor.
        /// </summary>
        protected PromotionConverter promotionConverter;
        protected PriceReductionRewardConverter priceReductionRewardConverter;
        protected DepositConverter depositConverter;
        protected SalePriceConverter salePriceConverter;
        protected BarcodeEntryMethodConverter entryMethodConverter;
        protected ScannedItemTypeConverter scannedItemTypeConverter;
        protected ReliabilityConverter reliabilityConverter;
        protected ActionConverter actionConverter;
        protected ItemDescriptionConverter descriptionConverter;
        protected ItemIdentifierConverter itemIdentifierConverter;
        protected WeightSignatureDataExtenderConverter weightSignatureConverter;
        protected IItemDataExtenderConverter itemDataExtenderConverter;
        protected BarcodeTypeConverter barcodeTypeConverter;

        public OnlineScannedItemConverter(ScannedItemsConverter scannedItemsConverter)
        {
            promotionConverter = new PromotionConverter();
            // Only the reward converter receives the caller's ScannedItemsConverter; no other
            // helper is given it.
            priceReductionRewardConverter = new PriceReductionRewardConverter(scannedItemsConverter);
            depositConverter = new DepositConverter();
            salePriceConverter = new SalePriceConverter();
            entryMethodConverter = new BarcodeEntryMethodConverter();
            scannedItemTypeConverter = new ScannedItemTypeConverter();
            reliabilityConverter = new ReliabilityConverter();
            actionConverter = new ActionConverter();
            descriptionConverter = new ItemDescriptionConverter();
            itemIdentifierConverter = new ItemIdentifierConverter();
            weightSignatureConverter = new WeightSignatureDataExtenderConverter();
            // Resolved through SmartResolver, so the implementation registered there, not a fixed
            // type, decides how dataExtenders are converted.
            itemDataExtenderConverter = SmartResolver.GetInstance<IItemDataExtenderConverter>();
            barcodeTypeConverter = new BarcodeTypeConverter();
        }

        public OnlineScannedItem Convert(OnlineScannedItemContract scannedItemContract)
        {
            // A null contract gives null before any helper is called.
            if (scannedItemContract == null)
            {
                return null;
            }
            var id = scannedItemContract.id;
            // The raw barcode string and its converted type are joined into one SmartBarcode,
            // which the model receives in place of the two separate fields.
            SmartBarcode barcode = new SmartBarcode(scannedItemContract.scannedBarcode, barcodeTypeConverter.Convert(scannedItemContract.barcodeType));
            // effectiveWeightSignature and weightSignature go through the same converter and must
            // stay in that order. id, itemId, quantity, weight, hasDeposit, tagged,
            // ageRestrictionValue and activationCode are copied as they are.
            return new OnlineScannedItem(
                id, scannedItemContract.itemId, barcode, scannedItemContract.quantity,
                scannedItemContract.weight, promotionConverter.Convert(scannedItemContract.promotions),
                priceReductionRewardConverter.Convert(scannedItemContract.rewards),
                depositConverter.Convert(scannedItemContract.depositItem), scannedItemContract.hasDeposit, scannedItemContract.tagged,
                scannedItemContract.ageRestrictionValue, salePriceConverter.Convert(scannedItemContract.salePrice),
                entryMethodConverter.Convert(scannedItemContract.entryMethod),
                scannedItemTypeConverter.Convert(scannedItemContract.type), reliabilityConverter.Convert(scannedItemContract.reliability),
                actionConverter.convert(scannedItemContract.actions), descriptionConverter.Convert(scannedItemContract.description),
                itemIdentifierConverter.Convert(scannedItemContract.identifiers),
                weightSignatureConverter.Convert(scannedItemContract.effectiveWeightSignature),
                weightSignatureConverter.Convert(scannedItemContract.weightSignature), itemDataExtenderConverter.Convert(scannedItemContract.dataExtenders),
                scannedItemContract.activationCode);
        }
    }
}
