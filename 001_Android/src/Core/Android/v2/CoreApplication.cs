using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Shared;
using System;

namespace com.mivalin.android.core
{
    public abstract class CoreApplication<TSetup, TApp> : MvxAndroidApplication<TSetup, TApp>
        where TSetup : MvxAndroidSetup<TApp>, new()
        where TApp : class, IMvxApplication, new()
    {
        public CoreApplication():base()
        {
        }

        public CoreApplication(IntPtr javaReference, JniHandleOwnership transfer):base(javaReference, transfer)
        {
        }

        protected abstract AndroidBaseEarlySetup CreateEarlySetup();

        public override void OnCreate()
        {
            base.OnCreate();
            SmartLogger.info(GetType(), "AppLifecycle - Application Created!");

            CreateEarlySetup().Initialize();
            CreateEarlySetup().InitializeEssentials();

            new ChargerListener().Register();
        }
    }
}
