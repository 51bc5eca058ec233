// Stands in for MvvmCross.ViewModels.MvxAppStart / MvxAppStart<TViewModel>: navigates to the first view model once.
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxAppStart : IMvxAppStart
    {
        private int startHasCommenced;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }

        protected IMvxNavigationService NavigationService { get; }

        public bool IsStarted => startHasCommenced != 0;

        /// <summary>
        /// This stub only navigates to the first view model and never uses Application, unlike
        /// MvvmCross, whose start also runs the application's own startup step before navigating.
        /// </summary>
        public void Start(object hint = null)
        {
            StartAsync(hint).GetAwaiter().GetResult();
        }

        public async Task StartAsync(object hint = null)
        {
            if (Interlocked.CompareExchange(ref startHasCommenced, 1, 0) == 1)
                return;
            await NavigateToFirstViewModel(hint);
        }

        public void ResetStart()
        {
            Interlocked.Exchange(ref startHasCommenced, 0);
        }

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxAppStart where TViewModel : IMvxViewModel
    {
        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService) : base(application, navigationService)
        {
        }

        protected override Task NavigateToFirstViewModel(object hint = null)
        {
            return NavigationService.Navigate<TViewModel>();
        }
    }
}
