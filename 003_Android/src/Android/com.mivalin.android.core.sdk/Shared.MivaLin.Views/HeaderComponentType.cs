/*
 * Header parts; allItems is an alias of TotalItems (0) and allBags is an alias of Bags (1).
 */
namespace Shared.MivaLin.Views
{
    public enum HeaderComponentType
    {
        TotalItems,
        Bags,
        TextOnly,
		EditCart,
		BackWithLabel,
		allItems = TotalItems,
		allBags = Bags
    }
}
