namespace Shared.MivaLin.Views.Header
{
    public enum HeaderViewTitleType
    {
        Text,
        Currency,
        ExternalCurrency,
        Image,
        None
    }
}
