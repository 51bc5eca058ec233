// Stands in for MvvmCross.Views.IMvxViewDispatcher: shows the view for a view-model request.
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxViewDispatcher
    {
        Task<bool> ShowViewModel(MvxViewModelRequest request);
    }
}
