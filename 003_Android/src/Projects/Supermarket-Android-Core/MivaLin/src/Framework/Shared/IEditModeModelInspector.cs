/*
 * Lifecycle model inspector for edit mode: it holds mode flags, a price-override flag and the
 * edited order status, and reports whether any changes were made.
 */
namespace Shared
{
    public interface IEditModeModelInspector : IBaseLifecycleModelInspector
    {
        bool didMakeChanges();

        bool didPriceOverride { get; set; }

        OrderFilterStatus editedOrderStatus { get; set; }

        bool isEditMode { get; set; }

        bool isEditOwnedBagsMode { get; set; }
    }
}
