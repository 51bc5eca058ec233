// Stands in for MvvmCross.Navigation.IMvxNavigationService.
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Only three Navigate overloads, with no Close or navigation events; the MvvmCross interface
    /// has more members.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task Navigate(Type viewModelType);
        Task Navigate(MvxViewModelRequest request);
    }
}
