/*
 * Converts sale prices between the contract form, whose fields are nullable, and the client
 * SalePrice. A null input returns null in either direction.
 */
using System;
namespace Shared.MivaLin.Contracts.Converters
{
    public class SalePriceConverter
    {
        public SalePrice Convert(Shared.MivaLin.Contracts.Model.SalePriceContract salePriceContract)
        {
            if (salePriceContract == null)
            {
                return null;
            }

            // Missing amounts default to 0 and a missing override flag defaults to false, but a
            // missing gross unit price becomes -1. For example, a contract holding only unitPrice
            // 2.5 gives unitPrice 2.5, totalPrice 0 and a gross unit price of -1.
            return new SalePrice(
                salePriceContract.unitPrice ?? 0d, 
                salePriceContract.grossPrice ?? 0d,
                salePriceContract.totalPrice ?? 0d,
                salePriceContract.priceOverriden ?? false,
                salePriceContract.quantityPrice ?? 0d,
                salePriceContract.depositPrice ?? 0d,
                salePriceContract.taxPrice ?? 0d,
                salePriceContract.reward ?? 0d,
                salePriceContract.grossUnitPrice ?? -1);
        }

        public Shared.MivaLin.Contracts.Model.SalePriceContract Convert(SalePrice salePrice)
        {
            if (salePrice == null)
            {
                return null;
            }

            // On the client side, the gross unit price is read from unitGrossPrice. It goes in as
            // the ninth argument, the same position grossUnitPrice fills when reading.
            return new Shared.MivaLin.Contracts.Model.SalePriceContract(
                salePrice.unitPrice,
                salePrice.grossPrice,
                salePrice.totalPrice,
                salePrice.priceOverriden, 
                salePrice.quantityPrice, 
                salePrice.depositPrice, 
                salePrice.taxPrice, 
                salePrice.reward,
                salePrice.unitGrossPrice);
        }
    }
}
