/*
 * Header title styles; TEXT, Regular, HeaderLabel and Multi are all aliases of Text (0).
 */
namespace Shared.MivaLin.Views.Header
{
    public enum HeaderViewTitleType
    {
        Text,
        Currency,
        ExternalCurrency,
        Image,
        None,
        TEXT = Text,
        Regular = Text,
        HeaderLabel = Text,
        Multi = Text
    }
}
