/*
 * Supplies a product's barcode, icon name, scanned barcode and type. IImageURLResolver uses it to
 * build image URLs.
 */
namespace Shared
{
    public interface IProductParamsProvider
    {
        string getBarcode();

        string getIconName();

        string getScannedBarcode();

        ProductType productType { get; }
    }
}
