/*
 * Supplies the app version as short, build and combined strings.
 */
namespace Shared
{
    public interface IVersionProvider
    {
        string provideShort();

        string provideBuild();

        string provideCombined();
    }
}
