/*
 * Turns weight signature header contracts into model headers, singly or as a list.
 */
using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IItemWeightSignatureHeaderConverter
    {
        /// <summary>
        /// Convert takes no barcode type, so a BarcodeType reaches an implementation only through
        /// this call.
        /// </summary>
        void initialize(BarcodeType barcodeType);
        List<ItemWeightSignatureHeader> Convert(List<ItemWeightSignatureHeaderContract> weightSignatureContracts);
        ItemWeightSignatureHeader Convert(ItemWeightSignatureHeaderContract weightSignatureContract);
    }
}
