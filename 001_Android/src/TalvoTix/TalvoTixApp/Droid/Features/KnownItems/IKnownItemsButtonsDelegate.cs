/*
 * Handles add and delete taps on a known shopping bag, and checks whether a bag's quantity
 * changed.
 */
namespace Shared
{
    public interface IKnownItemsButtonsDelegate
    {
        void Add(ScannedShoppingBag scannedItem, object sender);

        void Delete(ScannedShoppingBag scannedItem, object sender);

        bool checkIfBagQuantityChanged(ScannedShoppingBag bag);
    }
}
