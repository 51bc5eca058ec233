// Stands in for MvvmCross.Binding.BindingContext.MvxBindingContext: holds the data context (the view model) and
// the bindings made against it (with their targets); a new data context re-sources every binding.
using System;
using System.Collections.Generic;
using MvvmCross.Binding;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<IMvxBinding> bindings = new List<IMvxBinding>();
        private readonly List<object> targets = new List<object>();
        private object dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            this.dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get { return dataContext; }
            set
            {
                dataContext = value;
                IMvxBinding[] current;
                lock (bindings)
                    current = bindings.ToArray();
                foreach (var binding in current)
                    binding.SetSource(value);
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterBinding(object target, IMvxBinding binding)
        {
            lock (bindings)
            {
                bindings.Add(binding);
                targets.Add(target);
            }
            binding.SetSource(dataContext);
        }

        public void ClearAllBindings()
        {
            IMvxBinding[] current;
            lock (bindings)
            {
                current = bindings.ToArray();
                bindings.Clear();
                targets.Clear();
            }
            foreach (var binding in current)
                binding.Dispose();
        }

        public void ClearBindings(object target)
        {
            var current = new List<IMvxBinding>();
            lock (bindings)
            {
                for (var i = bindings.Count - 1; i >= 0; i--)
                {
                    if (!ReferenceEquals(targets[i], target))
                        continue;
                    current.Add(bindings[i]);
                    bindings.RemoveAt(i);
                    targets.RemoveAt(i);
                }
            }
            foreach (var binding in current)
                binding.Dispose();
        }
    }
}
