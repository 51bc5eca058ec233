// Stands in for MvvmCross.Binding.BindingContext.IMvxBindingContext / IMvxBindingContextOwner.
using System;
using MvvmCross.Binding;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// Lacks members of the library interface, such as DelayBind.
    /// </summary>
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        event EventHandler DataContextChanged;
        void RegisterBinding(object target, IMvxBinding binding);
        void ClearAllBindings();
        void ClearBindings(object target);
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}
