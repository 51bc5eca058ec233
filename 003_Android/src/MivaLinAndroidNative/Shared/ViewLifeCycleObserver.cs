/*
 * Forwards start, resume, pause and stop events only to the most recently registered callback,
 * treating the list as a stack; with no callbacks, the events are dropped.
 */
using System.Collections.Generic;

namespace Shared {
    public class ViewLifeCycleObserver : IViewLifeCycleObserver {
        List<IViewLifeCycleObserverCallback> callbacks = new List<IViewLifeCycleObserverCallback>();

        public void Register(IViewLifeCycleObserverCallback callback) {
            // Registering an existing callback again moves it to the end, so it becomes the
            // receiver again. Unregistering the top callback passes events to the one below it.
            if(callbacks.Contains(callback)) {
                callbacks.Remove(callback);
            }

            callbacks.Add(callback);
        }

        public void Unregister(IViewLifeCycleObserverCallback callback) {
            callbacks.Remove(callback);
        }

        public void OnStart() {
            if(callbacks.Count > 0) {
                callbacks[callbacks.Count - 1].OnStart();
            }
        }

        public void OnResume() {
            if(callbacks.Count > 0) {
                callbacks[callbacks.Count - 1].OnResume();
            }
        }

        public void OnPause() {
            if(callbacks.Count > 0) {
                callbacks[callbacks.Count - 1].OnPause();
            }
        }

        public void OnStop() {
            if(callbacks.Count > 0) {
                callbacks[callbacks.Count - 1].OnStop();
            }
        }
    }
}
