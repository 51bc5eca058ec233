/*
 * Contract for a header view holding a title key and three price totals: with VAT, without VAT,
 * and the discount.
 */
namespace Shared
{
    public interface IHeaderView
    {
        string TitleKey { get; set; }
        double TotalVatIncludedPrice { get; set; }
        double TotalVatExcludedPrice { get; set; }
        double TotalDiscount { get; set; }
    }
}
