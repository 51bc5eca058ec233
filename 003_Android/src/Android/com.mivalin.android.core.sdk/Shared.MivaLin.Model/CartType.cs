/*
 * Cart kinds; basket is an alias of Basket (0) and Cart is an alias of Trolley (1).
 */
namespace Shared.MivaLin.Model
{
    public enum CartType
    {
        Basket = 0,
        Trolley,
        basket = Basket,
        Cart = Trolley
    }
}
