/*
 * Builds StoreActivity models from contracts by pairing a store converted by StoreConverter with
 * an order counter converted by OrderCounterConverter. The list overload maps each entry through
 * the single-item overload and skips null results, keeping input order.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class StoreActivityConverter
    {
        private StoreConverter storeConverter;
        private OrderCounterConverter orderCounterConverter;

        public StoreActivityConverter()
        {
            storeConverter = new StoreConverter();
            orderCounterConverter = new OrderCounterConverter();
        }

        public List<StoreActivity> Convert(List<StoreActivityContract> storeActivityContracts)
        {
            if (storeActivityContracts == null)
                return null;

            var stores = new List<StoreActivity>();
            foreach (var storeActivityContract in storeActivityContracts)
            {
                var store = Convert(storeActivityContract);
                if (store != null)
                    stores.Add(store);
            }
            return stores;
        }

        public StoreActivity Convert(StoreActivityContract storeActivityContract)
        {
            if (storeActivityContract == null)
                return null;

            // The store part goes through StoreConverter's contract overload, which turns a null
            // store into null rather than throwing.
            return new StoreActivity(storeConverter.Convert(storeActivityContract.store), orderCounterConverter.Convert(storeActivityContract.orderCounter));
        }
    }
}
