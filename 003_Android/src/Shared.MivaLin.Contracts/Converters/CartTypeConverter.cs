/*
 * Converts cart type values between the contract enum and the model enum in both directions. The
 * list and nullable overloads all end in the two plain enum switches. A null list or an empty
 * nullable gives null instead of throwing. Unmatched values are handled differently in each
 * direction: unmatched contract values become Trolley, while unmatched model values become
 * ClientUnknown.
 */
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class CartTypeConverter
    {
        public CartType[] Convert(List<CartTypeContract> cartTypeContract)
        {
            if (cartTypeContract == null)
            {
                return null;
            }

            // The array has the list's length and keeps its order, so an empty list gives an empty
            // array.
            CartType[] cartArray = new CartType[cartTypeContract.Count];
            for (int i = 0; i < cartTypeContract.Count; i++)
            {
                cartArray[i] = Convert(cartTypeContract[i]);
            }

            return cartArray;
        }

        public CartType? Convert(CartTypeContract? cartTypeContract)
        {
            if (!cartTypeContract.HasValue)
            {
                return null;
            }

            // Passing .Value selects the non-nullable switch overload, not this method again.
            return Convert(cartTypeContract.Value);
        }

        public CartTypeContract? Convert(CartType? cartType)
        {
            if (!cartType.HasValue)
            {
                return null;
            }

            return Convert(cartType.Value);
        }

        public CartType Convert(CartTypeContract cartTypeContract)
        {
            switch (cartTypeContract)
            {
                case CartTypeContract.BASKET:
                    return CartType.Basket;
                case CartTypeContract.TROLLEY:
                    return CartType.Trolley;
                // Any other contract value, such as ClientUnknown, falls back to Trolley, so
                // ClientUnknown converted to the model and back comes out as TROLLEY.
                default:
                    return CartType.Trolley;
            }
        }

        public CartTypeContract Convert(CartType cartType)
        {
            switch (cartType)
            {
                case CartType.Basket:
                    return CartTypeContract.BASKET;
                case CartType.Trolley:
                    return CartTypeContract.TROLLEY;
                // Model values other than Basket and Trolley become ClientUnknown.
                default:
                    return CartTypeContract.ClientUnknown;
            }
        }
    }
}
