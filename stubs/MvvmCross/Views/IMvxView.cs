// Stands in for MvvmCross.Views.IMvxView / IMvxView<TViewModel>: a view that owns a view model (and its bindings).
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxView<TViewModel> : IMvxView
    {
        new TViewModel ViewModel { get; set; }
    }
}
