/*
 * When the bags banner shows: StartShopping 0, EndShopping 1, or NONE 2.
 */
namespace Shared.MivaLin.Model
{
    public enum ShoppingBagsBanner
    {
        StartShopping,
        EndShopping,
        NONE
    }
}
