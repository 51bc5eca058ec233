// Stands in for MvvmCross.Platforms.Android.Views.MvxAndroidApplication / MvxAndroidApplication<TSetup, TApp>:
// registers the setup type; OnCreate installs the UI-thread dispatcher and runs the setup's primary step (IoC and
// framework services). The secondary step (the app's own setup, CreateApp, App.Initialize) runs when the first
// MvxActivity is created or when the host starts the app, after the Application subclass's OnCreate has finished.
using System;
using Android.App;
using Android.Runtime;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication : Application
    {
        public static MvxAndroidApplication Instance { get; private set; }

        protected MvxAndroidApplication()
        {
            Instance = this;
            RegisterSetup();
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Instance = this;
            RegisterSetup();
        }

        protected virtual void RegisterSetup()
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            MvxMainThreadDispatcher.Instance = new MvxAndroidMainThreadDispatcher();
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).Setup.InitializePrimary();
        }
    }

    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication()
        {
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void RegisterSetup()
        {
            MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
        }
    }
}
