/*
 * Maps sample weight-signature contracts into SampleItemWeightSignature models. The barcode is
 * wrapped in a SmartBarcode of the type fixed at construction, the statistics are copied, and the
 * samples list goes through a SamplesConverter. The list overload repeats the virtual single-item
 * overload for each entry and drops nulls.
 */
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class SampleItemWeightSignatureConverter
    {
        private SamplesConverter samplesConverter;
        /// <summary>
        /// Fixed in the constructor, so every barcode this instance builds has the same type; a
        /// different type needs a new converter.
        /// </summary>
        private BarcodeType barcodeType;

        public SampleItemWeightSignatureConverter(BarcodeType barcodeType)
        {
            this.barcodeType = barcodeType;

            samplesConverter = new SamplesConverter();
        }

        public List<SampleItemWeightSignature> Convert(List<SampleItemWeightSignatureContract> weightSignatureContracts)
        {
            // A null list gives null, and entries that convert to null are skipped.
            if (weightSignatureContracts == null)
                return null;

            var weightSignatures = new List<SampleItemWeightSignature>();
            foreach (var weightSignatureContract in weightSignatureContracts)
            {
                var weightSignature = Convert(weightSignatureContract);
                if (weightSignature != null)
                    weightSignatures.Add(weightSignature);
            }
            return weightSignatures;
        }

        public virtual SampleItemWeightSignature Convert(SampleItemWeightSignatureContract weightSignatureContract)
        {
            if (weightSignatureContract == null)
                return null;

            return new SampleItemWeightSignature(weightSignatureContract.id, new SmartBarcode(weightSignatureContract.barcode, barcodeType), weightSignatureContract.description,
                weightSignatureContract.validSamplesCount, weightSignatureContract.avgWeight, weightSignatureContract.stdDev, samplesConverter.Convert(weightSignatureContract.samples));
        }
    }
}
