/*
 * Two navigation actions: showing the splash screen and going to release.
 */
namespace Shared
{
    public interface IReleaseOrder
    {
        void ShowSplashScreen();

        void goToRelease();
    }
}
