/*
 * Turns weight-signature header contracts into ItemWeightSignatureHeader models, wrapping each raw
 * barcode in a SmartBarcode of the barcode type set by initialize. The list overload loops over
 * the single-item overload, so a subclass that overrides that virtual method changes both paths.
 */
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ItemWeightSignatureHeaderConverter : IItemWeightSignatureHeaderConverter
    {
        /// <summary>
        /// Set only by initialize; until that is called, every SmartBarcode is built with the
        /// field's default value.
        /// </summary>
        protected BarcodeType barcodeType;

        public void initialize(BarcodeType barcodeType)
        {
            this.barcodeType = barcodeType;
        }

        public List<ItemWeightSignatureHeader> Convert(List<ItemWeightSignatureHeaderContract> weightSignatureContracts)
        {
            if (weightSignatureContracts == null)
                return null;

            var weightSignatureHeaders = new List<ItemWeightSignatureHeader>();
            foreach (var weightSignatureHeaderContract in weightSignatureContracts)
            {
                var weightSignatureHeader = Convert(weightSignatureHeaderContract);
                // Null entries convert to null and are skipped, so [a, null, b] yields two headers
                // in input order.
                if (weightSignatureHeader != null)
                    weightSignatureHeaders.Add(weightSignatureHeader);
            }
            return weightSignatureHeaders;
        }

        public virtual ItemWeightSignatureHeader Convert(ItemWeightSignatureHeaderContract weightSignatureContract)
        {
            if (weightSignatureContract == null)
                return null;

            return new ItemWeightSignatureHeader(weightSignatureContract.id, new SmartBarcode(weightSignatureContract.barcode, barcodeType), weightSignatureContract.description,
                weightSignatureContract.validSamplesCount, weightSignatureContract.avgWeight, weightSignatureContract.stdDev);
        }
    }
}
