namespace Shared.MivaLin.Views.Header
{
    public enum HeaderViewTitleType
    {
        Text,
        Currency,
        ExternalCurrency,
        Image,
        None,
        Multi,
        TEXT = Text,
        Regular = Text,
        HeaderLabel = Text
    }
}
