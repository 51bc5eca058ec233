/*
 * Action names ValidationOverride, PriceOverride and DepartmentSale, valued 0 to 2.
 */
namespace Shared
{
    public enum ActionName
    {
        ValidationOverride, PriceOverride, DepartmentSale
    }
}
