// Stands in for MvvmCross.Platforms.Android.Views.MvxActivity: an Activity with a view model and bindings.
// OnCreate makes sure the setup has run and attaches the view model (the one navigation prepared for this
// Intent, or a new one of the type of the ViewModel property) before the subclass's OnCreate goes on; the
// Activity lifecycle raises the view-model lifecycle and keeps the top activity current.
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxActivity : Activity, IMvxView
    {
        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            set
            {
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(bundle);
            MvxAndroidCurrentTopActivity.Instance.OnActivityShown(this);
            if (ViewModel == null)
                ViewModel = MvxAndroidViewDispatcher.TakePendingViewModel(Intent) ?? LoadViewModel();
            ViewModel?.ViewCreated();
        }

        // An Activity started without a prepared view model (the launcher, a recreated Activity) gets a new one.
        private IMvxViewModel LoadViewModel()
        {
            var viewModelType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewModelType(GetType());
            if (viewModelType == null)
                return null;
            var viewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(viewModelType));
            viewModel.Initialize();
            return viewModel;
        }

        protected override void OnStart()
        {
            base.OnStart();
            MvxAndroidCurrentTopActivity.Instance.OnActivityShown(this);
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidCurrentTopActivity.Instance.OnActivityShown(this);
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.ViewDestroy(IsFinishing);
            MvxAndroidCurrentTopActivity.Instance.OnActivityDestroyed(this);
        }
    }
}
