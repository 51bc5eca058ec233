/*
 * Starts the MvvmCross app on SplashScreenViewModel, ignoring the hint and awaiting the navigation
 * service's Navigate call.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace Shared {
    public class SmartAppStart : MvxAppStart<SplashScreenViewModel> {
        public SmartAppStart(IMvxApplication app, IMvxNavigationService navigator) : base(app, navigator) {
        }

        protected override async Task NavigateToFirstViewModel(object hint = null) {
            await NavigationService.Navigate<SplashScreenViewModel>();
        }
    }
}
