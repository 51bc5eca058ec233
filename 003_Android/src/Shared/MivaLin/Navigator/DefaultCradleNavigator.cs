/*
 * Meets the cradle navigator contract without navigating: both directions only write a debug log
 * line.
 */
namespace Shared.MivaLin.Navigator
{
    public class DefaultCradleNavigator : ICradleNavigator
    {
        public void navigateForeward()
        {
            SmartLogger.debug(this, "Navigate to cradle registration dismissed");
        }

        public void navigateBack()
        {
            SmartLogger.debug(this, "Navigate back from cradle registration dismissed");
        }
    }
}
