// Stands in for MvvmCross.Core.MvxSetup: the two-step start of the framework. Primary: the IoC container and the
// framework's own services. Secondary: InitializeFirstChance, CreateApp, App.Initialize, InitializeLastChance.
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        private readonly object initializeLock = new object();
        private bool primaryDone;
        private bool secondaryStarted;

        public bool IsInitialized { get; private set; }

        public virtual void InitializePrimary()
        {
            lock (initializeLock)
            {
                if (primaryDone)
                    return;
                primaryDone = true;
                var ioc = MvxIoCProvider.Initialize();
                ioc.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
                InitializeFrameworkServices(ioc);
            }
        }

        public virtual void InitializeSecondary()
        {
            lock (initializeLock)
            {
                if (secondaryStarted)
                    return;
                secondaryStarted = true;
                // MvvmCross also loads plugins and sets up views and view-model lookup during this
                // step; this stub runs only these hooks and the app.
                InitializeFirstChance();
                var app = CreateApp();
                Mvx.IoCProvider.RegisterSingleton<IMvxApplication>(app);
                app.Initialize();
                InitializeLastChance();
                IsInitialized = true;
            }
        }

        public void EnsureInitialized()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        protected virtual void InitializeFrameworkServices(IMvxIoCProvider ioc)
        {
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        protected abstract IMvxApplication CreateApp();

        public virtual IEnumerable<Assembly> GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        public virtual IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return new[] { GetType().Assembly };
        }
    }
}
