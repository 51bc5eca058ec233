/*
 * Navigator contract with a single parameterless NavigateForward method.
 */
namespace Shared
{
    public interface IMainViewNavigator
    {
        void NavigateForward();
    }
}
