/*
 * Holds a single value and pushes it to registered observers each time it is set. Set always
 * notifies, even when the new value equals the old one. Registering a new observer also triggers a
 * notification, so it receives the current value at once. Dispose disposes every observer and
 * discards the list.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin
{
    public class ObservableProperty<T> : IDisposable
    {

        private T Value { get; set; }

        private List<Observer<T>> observers = new List<Observer<T>>();

        public ObservableProperty()
        {
        }

        public ObservableProperty(T t)
        {
            // No observers exist during construction, so this only stores the value.
            this.Set(t);
        }

        public void Set(T t)
        {
            this.Value = t;
            this.notifyPropertyChanged();
        }

        public T Get()
        {
            return this.Value;
        }

        private void notifyPropertyChanged()
        {
            foreach (Observer<T> observer in observers)
            {
                observer.OnPropertyUpdate(this.Value);
            }
        }

        public Observer<T> RegisterObserver(Observer<T> observer)
        {
            if (observer != null)
            {
                if (!this.observers.Contains(observer))
                {
                    this.observers.Add(observer);
                    // Notifies every registered observer, not just the new one, so existing
                    // observers also receive the current value again.
                    this.notifyPropertyChanged();
                }
            }
            return observer;
        }

        public void UnregisterObserver(Observer<T> observer)
        {
            // Null and unknown observers are ignored without error.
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
            foreach (Observer<T> observer in this.observers)
            {
                observer.Dispose();
            }
            this.observers.Clear();
            this.observers = null;
        }
    }
}
