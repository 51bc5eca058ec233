// Stands in for MvvmCross.Binding.BindingContext.MvxBindingContext: holds the data context (the view model) and
// the bindings made against it; a new data context re-sources every binding.
using System;
using System.Collections.Generic;
using MvvmCross.Binding;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<IMvxBinding> bindings = new List<IMvxBinding>();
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
                bindings.Add(binding);
            binding.SetSource(dataContext);
        }

        public void ClearAllBindings()
        {
            IMvxBinding[] current;
            lock (bindings)
            {
                current = bindings.ToArray();
                bindings.Clear();
            }
            foreach (var binding in current)
                binding.Dispose();
        }
    }
}
