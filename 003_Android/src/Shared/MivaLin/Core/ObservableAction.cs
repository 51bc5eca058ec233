/*
 * Broadcasts a stored Action delegate to registered observers each time Invoke is called, keeping
 * no value between calls. Observers are added and removed by reference, and Dispose disposes each
 * one and drops the list.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin
{
    public class ObservableAction : IDisposable
    {

        private List<Observer<Action>> observers = new List<Observer<Action>>();

        private Action action;

        public void Invoke()
        {
            // Each observer receives the same stored action, in registration order.
            foreach (Observer<Action> observer in observers)
            {
                observer.OnPropertyUpdate(this.action);
            }
        }

        /// <summary>
        /// Null and already-registered observers are ignored, and the argument is returned either
        /// way so the caller can keep it for UnregisterObserver.
        /// </summary>
        public Observer<Action> RegisterObserver(Observer<Action> observer)
        {
            if (observer != null)
            {
                if (!this.observers.Contains(observer))
                {
                    this.observers.Add(observer);
                }
            }
            return observer;
        }

        public void UnregisterObserver(Observer<Action> observer)
        {
            if (observer == null)
            {
                return;
            }
            if (this.observers.Contains(observer))
            {
                this.observers.Remove(observer);
            }
        }

        public void Dispose()
        {
            foreach (Observer<Action> observer in this.observers)
            {
                // Disposing an observer clears its callback, so it stops reacting even if
                // something else still holds it.
                observer.Dispose();
            }
            this.observers.Clear();
            this.observers = null;
        }

    }
}
