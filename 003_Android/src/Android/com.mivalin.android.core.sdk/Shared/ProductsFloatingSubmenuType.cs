namespace Shared
{
    public enum ProductsFloatingSubmenuType
    {
        ScanOrder,
        Reliability,
        Price,
        Alphabetically
    }
}
