namespace Shared.MivaLin.Views
{
    public enum HeaderComponentType
    {
        TotalItems,
        Bags,
        TextOnly,
		EditCart
    }
}
