// Stands in for MvvmCross.Platforms.Android.Core.MvxAndroidSetup / MvxAndroidSetup<TApplication>: registers the
// Android services (top activity, view lookup over the view assemblies, view dispatcher, navigation service).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        public Context ApplicationContext { get; private set; }

        public virtual void PlatformInitialize(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected override void InitializeFrameworkServices(IMvxIoCProvider ioc)
        {
            base.InitializeFrameworkServices(ioc);
            ioc.RegisterSingleton<IMvxAndroidCurrentTopActivity>(MvxAndroidCurrentTopActivity.Instance);
            ioc.RegisterLazySingleton(typeof(IMvxViewsContainer),
                () => new MvxViewsContainer(GetViewAssemblies().ToList(), typeof(MvxActivity)));
            // This dispatcher starts Activities itself, and no view presenter is registered;
            // MvvmCross's Android dispatcher hands each request to an IMvxAndroidViewPresenter.
            ioc.RegisterLazySingleton(typeof(IMvxViewDispatcher),
                () => new MvxAndroidViewDispatcher(ioc.Resolve<IMvxViewModelLoader>(), ioc.Resolve<IMvxViewsContainer>(),
                                                   ioc.Resolve<IMvxAndroidCurrentTopActivity>(), ApplicationContext));
            ioc.RegisterLazySingleton(typeof(IMvxNavigationService),
                () => new MvxNavigationService(ioc.Resolve<IMvxViewModelLoader>(), ioc.Resolve<IMvxViewDispatcher>()));
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp()
        {
            return new TApplication();
        }

        public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return new[] { typeof(TApplication).Assembly };
        }
    }
}
