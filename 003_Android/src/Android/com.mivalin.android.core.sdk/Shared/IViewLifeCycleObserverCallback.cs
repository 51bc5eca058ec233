/*
 * Receives view start, resume, pause and stop events.
 */
namespace Shared
{
    public interface IViewLifeCycleObserverCallback
    {
        void OnStart();
        void OnResume();
        void OnPause();
        void OnStop();
    }
}
