/*
 * Lists the operator's boxes by binding the view model's box collection to a RecyclerView adapter.
 * A row tap forwards its position to the view model. A pull-to-refresh reloads the list through
 * the view model.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using System;
using MvvmCross.Binding.BindingContext;
using Android.Views;
using Android.Content.PM;
using com.mivalin.android.core.ListViews.Admin;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "OperatorBoxesListView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class OperatorBoxesListView : MenuableActivity<OperatorBoxListViewModel>
	{
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            overrideFonts(false);

            SwipeRefreshLayout pullToRefresh = FindViewById<SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            pullToRefresh.SetOnRefreshListener(new PullToRefreshListener(() =>
            {
                ViewModel.load();
                // The spinner is cleared right after load is called.
                pullToRefresh.Refreshing = false;
            }));
        }

		protected override void LoadView()
		{
            base.LoadView();
			// The second argument to RecyclerClickListener is null, so only OnRowClicked is
			// supplied.
			IClickListener onRowClicked = new RecyclerClickListener(OnRowClicked, null);
			RecyclerView listView = FindViewById<RecyclerView>(Resource.Id.operatorBoxListRecyclerView);
			OperatorBoxRecyclerViewAdaper adapter = new OperatorBoxRecyclerViewAdaper(onRowClicked);

			listView.SetAdapter(adapter);
			listView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

			// The binding assigns adapter.boxes, and its setter redraws the list whenever the view
			// model's collection changes.
			this.CreateBinding(adapter).For(adapter => adapter.boxes)
									   .To(vm => vm.boxesModelInspector.Boxes)
									   .Apply();
		}

        protected override bool CanShowAdminLogin()
        {
            return false;
        }

        public override void OnBackPressed()
        {
            if (!base.backPressed && onInterceptBackNavigation())
            {
                base.backPressed = true;
                ViewModel.GoBack();
            }
        }

		private void OnRowClicked(View v, int position)
		{
            ViewModel.OnRowClicked(position);
		}

		protected override void OnPause()
		{
			base.OnPause();
			System.GC.Collect();
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_operator_boxes_list;
		}
	}
}
