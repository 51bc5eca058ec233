/*
 * Copies product scanning errors between contract and model in both directions, setting the item
 * id, scanned barcode, description and occurrence count through object initializers.
 */
using System;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ProductScanningErrorConverter
    {

        /// <summary>
        /// Unlike the other converters here, there is no null check: a null contract throws
        /// NullReferenceException when its itemId is read.
        /// </summary>
        public ProductScanningError Convert(ProductScanningErrorContract productScanningErrorContract)
        {
            return new ProductScanningError()
            {
                itemId = productScanningErrorContract.itemId,
                scannedBarcode = productScanningErrorContract.scannedBarcode,
                description = productScanningErrorContract.description,
                numOccurrences = productScanningErrorContract.numOccurrences
            };
        }

        /// <summary>
        /// A null model likewise throws on the first property read.
        /// </summary>
        public ProductScanningErrorContract Convert(ProductScanningError productScanningError)
        {
            return new ProductScanningErrorContract()
            {
                itemId = productScanningError.itemId,
                scannedBarcode = productScanningError.scannedBarcode,
                description = productScanningError.description,
                numOccurrences = productScanningError.numOccurrences
            };
        }
    }
}
