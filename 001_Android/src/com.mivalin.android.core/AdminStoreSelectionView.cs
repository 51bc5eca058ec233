/*
 * Shows a store list for admins, with a header that switches between a normal nav bar and a search
 * bar. OnCreate builds a recycler adapter whose row taps index into the view model's
 * FilteredStoreActivities, and binds that same list to the adapter. It then sets up
 * pull-to-refresh, restores any saved search term and either opens or closes the search header.
 * While the search header is open, typing pushes the text into ViewModel.SearchString.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using com.mivalin.android.core.admin;
using com.mivalin.android.core.sdk;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using MvvmCross.Binding.BindingContext;
using Shared;
using System.Threading.Tasks;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;

namespace com.mivalin.android.core 
{
	[Activity(Label = "StorePickerView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminStoreSelectionView : MenuableActivity<AdminStoreSelectionViewModel>
	{
	    RelativeLayout normalHeader;
	    LinearLayout searchHeader;
	    SmartEditText searchEditText;
	    AdminStoreSelectionRecyclerView recyclerView;
	    AdminStoreSelectionRecyclerAdapter adapter;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// This must run before the saved search term is restored below, because setNavBar is
			// what assigns searchEditText; moving or dropping the call leaves that field null at
			// that point.
			setNavBar();
			overrideFonts(false);
			overrideFonts(true, FindViewById(Resource.Id.clearSearchButton));

			recyclerView = FindViewById<AdminStoreSelectionRecyclerView>(Resource.Id.storeSelectionRecyclerView);
			// The tapped position is used as an index into FilteredStoreActivities, the same list
			// bound to the adapter just below, so row order and list order must stay aligned.
			adapter = new AdminStoreSelectionRecyclerAdapter(this, position =>
			{
				var storeActivity =
					ViewModel.storeActivityModelInspector.FilteredStoreActivities[position];
				ViewModel.storeSelected(storeActivity);
			});
			recyclerView.SetAdapter(adapter);

			var bindingSet = this.CreateBinding(adapter);
			bindingSet.For(a => a.StoreActivities).To(vm => vm.storeActivityModelInspector.FilteredStoreActivities).Apply();
			
		    normalHeader = FindViewById<RelativeLayout>(Resource.Id.normalNavBarLayout);
		    searchHeader = FindViewById<LinearLayout>(Resource.Id.searchNavBarLayout);
		    
		    // The search header starts fully transparent and gone, so that showSearch can fade it
		    // in from zero.
		    searchHeader.Alpha = 0;
		    searchHeader.Visibility = ViewStates.Gone;

            var pullToRefresh = FindViewById<SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            pullToRefresh.SetOnRefreshListener(new PullToRefreshListener(async () =>
            {
                ViewModel.Refresh();
                // This polls IsLoading every 250 ms on a background thread, so the spinner stays
                // up until loading ends without blocking the UI thread. The spinner is then
                // cleared back on the UI thread.
                await Task.Run(() =>
                {
                    while (ViewModel.IsLoading)
                    {
                        System.Threading.Thread.Sleep(250);
                    }

                    RunOnUiThread(() => pullToRefresh.Refreshing = false);
                });
            }));

            // A non-empty saved term reopens the search header with the text already in place; an
            // empty or null one resets the header to its normal state.
            var searchTerm = ViewModel.GetSearchTerm();
		    searchEditText.Text = searchTerm;

		    if (!string.IsNullOrEmpty(searchTerm))
		    {
                showSearch();
		    }
            else
            {
                hideSearch();
            }
        }

		protected override void setNavBar()
		{
			base.setNavBar();
            
			var searchButton = FindViewById<ImageView>(Resource.Id.searchImageView);
            
            safeClickImposer.Impose(searchButton, showSearch);

		    var separatorMenu = FindViewById<View>(Resource.Id.separatorMenu);
		    var separatorBack = FindViewById<View>(Resource.Id.separatorBack);
		    
		    separatorMenu.Visibility = topNavBarView.GetMenuSeparatorViewStates();
		    separatorBack.Visibility = topNavBarView.GetBackSeparatorViewStates();
		    
		    searchEditText = FindViewById<SmartEditText>(Resource.Id.searchTextEdit);
            searchEditText.Key = "storeSelectionSearchHint";
        }

	    private void showSearch()
	    {
	        // The final visibility swap runs after 220 ms (200 × 1.1), just after the 200 ms fades
	        // finish, so the normal header is removed only once it has faded out.
	        var duration = 200;
	        Task.Run(() =>
	        {
	            System.Threading.Thread.Sleep((int)(duration * 1.1));
	            RunOnUiThread(() =>
	            {
	                normalHeader.Visibility = ViewStates.Gone;
	                searchHeader.Visibility = ViewStates.Visible;
	            });
	        });

            // The search header is made visible at once so that its fade-in can be seen.
            searchHeader.Visibility = ViewStates.Visible;
            normalHeader.Animate().Alpha(0).SetDuration(duration).Start();
            searchHeader.Animate().Alpha(1).SetDuration(duration).Start();

            var cancelButton = FindViewById<TextView>(Resource.Id.cancelButton);
            safeClickImposer.Impose(cancelButton, hideSearch);

            // Removing the handler before adding it keeps a single subscription even when
            // showSearch runs more than once, so each text change calls search once.
            searchEditText.TextChanged -= search;
            searchEditText.TextChanged += search;

            var clearSearchButton = FindViewById<Button>(Resource.Id.clearSearchButton);
            safeClickImposer.Impose(clearSearchButton, () =>
            {
                searchEditText.Text = "";
            });
            // The clear button starts hidden; search shows it again once the field has text.
            clearSearchButton.Visibility = ViewStates.Gone;

            searchEditText.RequestFocus();
            InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
            imm.ShowSoftInput(searchEditText, ShowFlags.Implicit);
        }

	    private void hideSearch()
	    {
	        var duration = 200;
	        Task.Run(() =>
	        {
	            System.Threading.Thread.Sleep((int)(duration * 1.1));
	            RunOnUiThread(() =>
	            {
	                searchHeader.Visibility = ViewStates.Gone;
	                normalHeader.Visibility = ViewStates.Visible;
	            });
	        });

            normalHeader.Visibility = ViewStates.Visible;
            normalHeader.Animate().Alpha(1).SetDuration(duration).Start();
            searchHeader.Animate().Alpha(0).SetDuration(duration).Start();

            // The field is cleared while search is still subscribed, so if it had text, the
            // handler resets ViewModel.SearchString and hides the clear button before being
            // detached.
            searchEditText.Text = "";
            searchEditText.TextChanged -= search;

            InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
            imm.HideSoftInputFromWindow(CurrentFocus?.WindowToken, HideSoftInputFlags.None);
            CurrentFocus?.ClearFocus();
        }

	    private void search(object sender, TextChangedEventArgs e)
	    {
	        string text = e.Text.ToString();
	        var clearSearchButton = FindViewById<Button>(Resource.Id.clearSearchButton);
	        // For example, typing "a" gives length 1 and shows the button, while deleting back to
	        // "" hides it.
	        clearSearchButton.Visibility = text.Length > 0 ? ViewStates.Visible : ViewStates.Gone;
	        ViewModel.SearchString = e.Text.ToString();
	    }

	    protected override bool CanShowAdminLogin()
		{
			return false;
		}

	    public override void OnBackPressed()
	    {
	        // The backPressed flag stops a second press from starting another navigation while one
	        // is already under way.
	        if (!backPressed && onInterceptBackNavigation())
	        {
	            backPressed = true;
	            ViewModel.GoBack();
	        }
	    }

	    protected override void OnPause() 
	    {
	    	base.OnPause();
	    	System.GC.Collect();
	    }

		protected override void translateTextWidgets()
		{
			// Redraws every row so that the adapter renders its text again.
			recyclerView.GetAdapter().NotifyDataSetChanged();
		}

		protected override int getContentView()
		{
			return Resource.Layout.view_admin_store_selection;
		}
	}
}
