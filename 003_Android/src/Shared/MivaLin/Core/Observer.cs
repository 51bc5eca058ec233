/*
 * Wraps a callback that an observable calls with each new value, and remembers the last value
 * received. After Dispose the callback is cleared, so later OnPropertyUpdate calls only store the
 * value.
 */
using System;

namespace Shared.MivaLin
{
    public class Observer<T> : IDisposable
    {

        private T property;
        private Action<T> onPropertyUpdate;

        public Observer(T property, Action<T> onPropertyUpdate)
        {
            this.property = property;
            this.onPropertyUpdate = onPropertyUpdate;
        }

        public void OnPropertyUpdate(T property)
        {
            this.property = property;
            this.onPropertyUpdate?.Invoke(property);
        }

        public void Dispose()
        {
            property = default(T);
            onPropertyUpdate = null;
        }
    }
}
