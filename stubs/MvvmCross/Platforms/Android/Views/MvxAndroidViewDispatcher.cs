// Stands in for MvvmCross's Android view dispatcher/presenter: builds the view model of a request (unless the
// request carries one), finds the Activity class whose ViewModel property has its type, and starts that Activity
// on the UI thread. The view model waits in a registry keyed by the Intent until MvxActivity.OnCreate takes it.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public class MvxAndroidViewDispatcher : IMvxViewDispatcher
    {
        private static readonly ConditionalWeakTable<Intent, IMvxViewModel> PendingViewModels = new ConditionalWeakTable<Intent, IMvxViewModel>();

        private readonly IMvxViewModelLoader viewModelLoader;
        private readonly IMvxViewsContainer viewsContainer;
        private readonly IMvxAndroidCurrentTopActivity topActivity;
        private readonly Context applicationContext;

        public MvxAndroidViewDispatcher(IMvxViewModelLoader viewModelLoader, IMvxViewsContainer viewsContainer,
                                        IMvxAndroidCurrentTopActivity topActivity, Context applicationContext)
        {
            this.viewModelLoader = viewModelLoader;
            this.viewsContainer = viewsContainer;
            this.topActivity = topActivity;
            this.applicationContext = applicationContext;
        }

        /// <summary>
        /// Loads and initializes the view model itself and reports failures as false; MvvmCross's
        /// dispatcher only passes the request on to the presenter on the UI thread.
        /// </summary>
        public async Task<bool> ShowViewModel(MvxViewModelRequest request)
        {
            IMvxViewModel viewModel;
            Type viewType;
            try
            {
                viewModel = viewModelLoader.LoadViewModel(request);
                if (!(request is MvxViewModelInstanceRequest))
                    await viewModel.Initialize();
                viewType = viewsContainer.GetViewType(viewModel.GetType());
            }
            catch (Exception e)
            {
                MvxTrace.Warn(e, "Showing " + request.ViewModelType?.Name + " failed");
                return false;
            }

            var shown = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            MvxMainThreadDispatcher.Instance.ExecuteOnMainThread(() =>
            {
                try
                {
                    Context context = topActivity.Activity ?? applicationContext ?? global::Android.App.Application.Context;
                    var intent = new Intent(context, viewType);
                    if (!(context is Activity))
                        intent.AddFlags(ActivityFlags.NewTask);
                    // The view model is held in a table keyed by the Intent object; MvvmCross puts
                    // a view-model cache key into the Intent's extras.
                    PendingViewModels.AddOrUpdate(intent, viewModel);
                    context.StartActivity(intent);
                    shown.TrySetResult(true);
                }
                catch (Exception e)
                {
                    MvxTrace.Warn(e, "Starting " + viewType.Name + " failed");
                    shown.TrySetResult(false);
                }
            }, false);
            return await shown.Task;
        }

        internal static IMvxViewModel TakePendingViewModel(Intent intent)
        {
            if (intent == null || !PendingViewModels.TryGetValue(intent, out IMvxViewModel viewModel))
                return null;
            PendingViewModels.Remove(intent);
            return viewModel;
        }
    }
}
