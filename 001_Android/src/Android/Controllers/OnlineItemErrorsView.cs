/*
 * Android screen listing item errors in sections in a RecyclerView. The adapter forwards its
 * handle and remove events to the view model. Its container and refresh properties are bound to
 * the view model's onlineModelInspector. OnResume asks that inspector to refresh, and OnDestroy
 * undoes the event subscriptions and bindings made in OnCreate.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using com.mivalin.android.core.ListViews;
using com.mivalin.android.core.sdk;
using MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "OnlineItemErrorsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OnlineItemErrorsView : MenuableActivity<OnlineItemErrorsViewModel>
    {
        private ItemErrorSectionsAdapter adapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            overrideFonts(false);

            RecyclerView recyclerView = FindViewById<RecyclerView>(Resource.Id.itemErrorsRecyclerView);
            adapter = new ItemErrorSectionsAdapter();
            // These handlers are removed in OnDestroy; add and remove must stay paired, or the
            // adapter keeps calling into the view model after the screen is gone.
            adapter.handleItemEvent += ViewModel.handleItem;
            adapter.removeItemEvent += ViewModel.removeItem;
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.SetAdapter(adapter);

            // The adapter's container follows the inspector's container, so the list is redrawn
            // from whatever data the inspector holds.
            this.CreateBinding(adapter)
                .For(a => a.container)
                .To<OnlineItemErrorsViewModel>(vm => vm.onlineModelInspector.container)
                .Apply();

            // The refresh binding lets the inspector ask the adapter to rebuild when
            // needsToRefresh changes.
            this.CreateBinding(adapter)
                .For(a => a.refresh)
                .To<OnlineItemErrorsViewModel>(vm => vm.onlineModelInspector.needsToRefresh)
                .Apply();

            SmartButton doneButton = FindViewById<SmartButton>(Resource.Id.doneButton);
            this.safeClickImposer.Impose(doneButton, ViewModel.doneButtonClicked);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // an item handled on another screen (a gift card activated) is dropped from the list on the way back
            ViewModel.onlineModelInspector.refresh();
        }

        protected override void OnPause()
        {
            base.OnPause();
            GC.Collect();
        }

        protected override void OnDestroy()
        {
            // These remove the same view model methods added in OnCreate, before the bindings are
            // cleared and the base class finishes.
            adapter.handleItemEvent -= ViewModel.handleItem;
            adapter.removeItemEvent -= ViewModel.removeItem;
            this.ClearAllBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// This layout must contain itemErrorsRecyclerView and doneButton; otherwise FindViewById
        /// in OnCreate returns null.
        /// </summary>
        protected override int getContentView()
        {
            return Resource.Layout.view_online_item_errors;
        }
    }
}
