/*
 * Index values for admin order details: Status 0, Intervention 1, Products 2.
 */
namespace Shared
{
    public enum AdminOrderDetailsIndex
    {
        Status, Intervention, Products
    }
}
