/*
 * Cradle navigation with one forward step and one back step.
 */
namespace Shared.MivaLin.Navigator
{
    public interface ICradleNavigator
    {
        void navigateForeward();

        void navigateBack();
    }
}
