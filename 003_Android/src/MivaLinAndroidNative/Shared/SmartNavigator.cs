/*
 * Routes view-model navigation through one shared instance that spaces navigations apart. A call
 * arriving while a navigation is marked in progress reschedules itself every 0.2 seconds until the
 * mark clears, one second after the previous navigation was dispatched. Without parameters it uses
 * the MvvmCross navigation service; with a dictionary it shows a default request carrying those
 * values through the view dispatcher.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared {
    public class SmartNavigator {

        private IViewLifeCycleObserver lifeCycleObserver;
        private IMvxNavigationService navigator;
        bool isInProgress;


        private static SmartNavigator instance;

        public static SmartNavigator Instance {
            get {
                if(instance == null) {
                    instance = new SmartNavigator();
                }

                return (instance);
            }
        }

        private SmartNavigator() {
            lifeCycleObserver = SmartResolver.GetInstance<IViewLifeCycleObserver>();
            navigator = SmartResolver.GetInstance<IMvxNavigationService>();
        }

        public void Navigate<TViewModel>(Dictionary<string, string> dict= null) where TViewModel : MvxViewModel {
            // Locking keeps the isInProgress check and its setting in one step; instance is
            // non-null here because reaching this method required Instance.
            lock (instance)
            {
                if (isInProgress)
                {
                    // Example: a navigation at t=0 holds the mark until about t=1, so a call at
                    // t=0.5 retries near 0.7 and 0.9 and proceeds on the first retry after the
                    // mark clears. The caller returns at once and gets no signal when that retry
                    // runs.
                    Task.Delay(TimeSpan.FromSeconds(0.2)).ContinueWith((t) =>
                    {
                        Navigate<TViewModel>(dict);
                    });
                    return;
                }

                beforeNavigation();

                if (dict == null)
                {
                    navigator.Navigate<TViewModel>();
                }
                else {
                    IMvxViewDispatcher dispatcher = SmartResolver.GetInstance<IMvxViewDispatcher>();
                    MvxViewModelRequest request = MvxViewModelRequest<TViewModel>.GetDefaultRequest();
                    request.ParameterValues = dict;
                    dispatcher.ShowViewModel(request);
                }
                // Runs as soon as the dispatch call returns, so the one-second window starts then,
                // not when the view appears.
                afterNavigation();
            }
        }

        public void Navigate(Type viewModelType, Dictionary<string, string> dict = null)
        {
            lock (instance)
            {
                if (isInProgress)
                {
                    Task.Delay(TimeSpan.FromSeconds(0.2)).ContinueWith((t) =>
                    {
                        Navigate(viewModelType, dict);
                    });
                    return;
                }

                beforeNavigation();

                if (dict == null)
                {
                    navigator.Navigate(viewModelType);
                }
                else
                {
                    IMvxViewDispatcher dispatcher = SmartResolver.GetInstance<IMvxViewDispatcher>();
                    MvxViewModelRequest request = MvxViewModelRequest.GetDefaultRequest(viewModelType);
                    request.ParameterValues = dict;
                    dispatcher.ShowViewModel(request);
                }
                afterNavigation();
            }
        }


        private void beforeNavigation()
        {
            isInProgress = true;
        }

        private void afterNavigation()
        {
            Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith((ta) =>
            {
                isInProgress = false;
            });
            
        }
    }
}
