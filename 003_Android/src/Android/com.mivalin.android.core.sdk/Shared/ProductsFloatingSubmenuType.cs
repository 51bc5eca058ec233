/*
 * Orderings for the products submenu; OSSO, ORO, OTPO and AO are aliases of the four values 0 to
 * 3.
 */
namespace Shared
{
    public enum ProductsFloatingSubmenuType
    {
        ScanOrder,
        Reliability,
        Price,
        Alphabetically,
        OSSO = ScanOrder,
        ORO = Reliability,
        OTPO = Price,
        AO = Alphabetically
    }
}
