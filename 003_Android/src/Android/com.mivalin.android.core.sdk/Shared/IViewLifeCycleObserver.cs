/*
 * Keeps registered callbacks and receives the same four lifecycle events those callbacks declare.
 */
namespace Shared
{
    public interface IViewLifeCycleObserver
    {
        void Register(IViewLifeCycleObserverCallback callback);
        void Unregister(IViewLifeCycleObserverCallback callback);

        void OnStart();
        void OnResume();
        void OnPause();
        void OnStop();
    }
}
