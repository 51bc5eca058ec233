/*
 * Declares a single Register method that takes no arguments.
 */
namespace Shared
{
    public interface ISetupActionHandler
    {
        void Register();
    }
}
