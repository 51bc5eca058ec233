namespace Shared
{
    public interface IDotsMenuDelegate
    {
        bool ShouldDoAction(DotsMenuComponent component);
    }
}
