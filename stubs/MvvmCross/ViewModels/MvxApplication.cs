// Stands in for MvvmCross.ViewModels.MvxApplication: the app object a setup creates; registers the app start.
using System;
using System.Collections.Generic;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// There is no view-model locator here, unlike the MvvmCross base; view models come from
    /// MvxViewModelLoader alone.
    /// </summary>
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected IEnumerable<Type> CreatableTypes()
        {
            return GetType().Assembly.CreatableTypes();
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            var provider = MvxIoCProvider.Initialize();
            provider.RegisterLazySingleton(typeof(IMvxAppStart),
                () => new MvxAppStart<TViewModel>(this, provider.Resolve<IMvxNavigationService>()));
        }

        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
        {
            var provider = MvxIoCProvider.Initialize();
            provider.RegisterLazySingleton(typeof(IMvxAppStart), () => provider.IoCConstruct(typeof(TMvxAppStart)));
        }
    }
}
