namespace Shared
{
    public interface IHeaderView
    {
        string TitleKey { get; set; }
    }
}
