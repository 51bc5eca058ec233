// Stands in for MvvmCross.Navigation.MvxNavigationService: builds the view model (constructor, Init, Start,
// Prepare, Initialize) and hands it to the view dispatcher, which shows the view that belongs to it.
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewModelLoader viewModelLoader;
        private readonly IMvxViewDispatcher viewDispatcher;

        public MvxNavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher)
        {
            this.viewModelLoader = viewModelLoader;
            this.viewDispatcher = viewDispatcher;
        }

        public Task Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            return Navigate(typeof(TViewModel));
        }

        public Task Navigate(Type viewModelType)
        {
            return Navigate(new MvxViewModelRequest(viewModelType));
        }

        public async Task Navigate(MvxViewModelRequest request)
        {
            try
            {
                var viewModel = viewModelLoader.LoadViewModel(request);
                // Initialize is awaited here, after the loader's Start and Prepare, and no events
                // are raised around it, unlike MvvmCross's WillNavigate and DidNavigate.
                await viewModel.Initialize();
                await viewDispatcher.ShowViewModel(new MvxViewModelInstanceRequest(viewModel));
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Navigation to " + request.ViewModelType?.Name + " failed");
                throw;
            }
        }
    }
}
