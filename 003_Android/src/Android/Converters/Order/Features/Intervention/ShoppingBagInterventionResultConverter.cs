/*
 * Converts a shopping bag intervention contract into its model. It converts each scanned bag
 * contract in list order with a single ShoppingBagConverter, then wraps the resulting list in a
 * ShoppingBagInterventionResult.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters.Order.Features.Intervention
{
    public class ShoppingBagInterventionResultConverter
    {
        public ShoppingBagInterventionResult convert(ShoppingBagInterventionResultContract contract)
        {
            // A null contract or a null bag list yields null, not a result holding an empty list.
            if (contract == null || contract.scannedShoppingBags == null)
            {
                return null;
            }

            ShoppingBagConverter converter = new ShoppingBagConverter();

            List<ScannedShoppingBag> scannedShoppingBags = new List<ScannedShoppingBag>();

            foreach (ScannedShoppingBagContract scannedShoppingBagContract in contract.scannedShoppingBags)
            {
                ScannedShoppingBag item = converter.convert(scannedShoppingBagContract);
                scannedShoppingBags.Add(item);
            }

            return new ShoppingBagInterventionResult(scannedShoppingBags);
        }
    }
}
