/*
 * Converts carts both ways between CartContract and the Cart model, singly or as lists. Each list
 * overload loops over the single overload of the same direction. The single overloads copy id,
 * barcode and weight and hand store and cart type to StoreConverter and CartTypeConverter. Those
 * two are created once per instance and used in both directions.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class CartConverter
    {
        private StoreConverter storeConverter;
        private CartTypeConverter cartTypeConverter;

        public CartConverter()
        {
            storeConverter = new StoreConverter();
            cartTypeConverter = new CartTypeConverter();
        }

        public List<Cart> Convert(List<CartContract> cartContracts)
        {
            // A null list returns null. Null entries are skipped, so the result can be shorter
            // than the input.
            if (cartContracts == null)
            {
                return null;
            }

            List<Cart> carts = new List<Cart>();
            foreach (var cartContract in cartContracts)
            {
                Cart cart = Convert(cartContract);
                if (cart != null)
                {
                    carts.Add(cart);
                }
            }

            return carts;
        }

        public Cart Convert(CartContract cartContract)
        {
            if (cartContract == null)
            {
                return null;
            }

            // Store and type go through the same shared converter instances as the reverse
            // direction below.
            return new Cart(cartContract.id, cartContract.barcode, cartContract.weight,
                storeConverter.Convert(cartContract.store), cartTypeConverter.Convert(cartContract.type));
        }

        public List<CartContract> Convert(List<Cart> carts)
        {
            // Mirrors the contract-to-model list: null gives null, empty gives empty, and null
            // carts are dropped.
            if (carts == null)
            {
                return null;
            }

            List<CartContract> cartContracts = new List<CartContract>();
            foreach (var cart in carts)
            {
                CartContract cartContract = Convert(cart);
                if (cartContract != null)
                {
                    cartContracts.Add(cartContract);
                }
            }

            return cartContracts;
        }

        public CartContract Convert(Cart cart)
        {
            if (cart == null)
            {
                return null;
            }

            return new CartContract(cart.id, cart.barcode, cart.weight, storeConverter.Convert(cart.store), cartTypeConverter.Convert(cart.type));
        }
    }
}
