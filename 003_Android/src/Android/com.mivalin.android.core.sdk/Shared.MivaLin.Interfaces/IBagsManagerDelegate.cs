/*
 * Handles bag screen events: the done press, fetching a store's bags, price updates, and
 * navigating back with a SmartException.
 */
using System;

namespace Shared.MivaLin.Interfaces
{
    public interface IBagsManagerDelegate
    {
        void doneButtonPressed();

        void ExecuteGetBagsActionHandler(long storeId, Action getAllBagsResponse);

        void updatePrice(string newPrice);

        void navigateBack(SmartException smartException);
    }
}
