/*
 * Header state of the selected order: its id, the selected admin details tab, and whether an order
 * lookup should run.
 */
namespace Shared
{
    public interface ISelectedOrderHeaderModelInspector : IBaseLifecycleModelInspector
    {
        long OrderId { get; set; }

        AdminOrderDetailsIndex selectedTab { get; set; }

        bool shouldDoOrderLookup { get; set; }
    }
}
