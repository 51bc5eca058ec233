/*
 * An Android activity that shows a list of admin orders, with a header that switches between the
 * normal nav bar and a numeric search bar, a fading filter overlay and a cart-scan button.
 * OnCreate looks up views, runs setNavBar to wire the header and overlay, and hooks
 * pull-to-refresh. LoadView sets up both recycler views and MvvmCross bindings that push
 * view-model state into OrderCount, isFiltered and isCartFiltered, whose setters redraw the count
 * text or tint icons. OnResume subscribes the search handlers and restores the saved search, and
 * OnPause unsubscribes them. Every fade starts an alpha animation at once, then a background task
 * waits 1.1 times the duration and sets the final visibility on the UI thread.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Shared;
using com.mivalin.android.core.sdk;
using String = System.String;
using Task = System.Threading.Tasks.Task;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Portrait only; AdjustResize lets the window resize when the numeric keyboard opens for
    /// search.
    /// </summary>
    [Activity(Label = "Dashboard", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class AdminOrderListView : MenuableActivity<AdminOrderListViewModel>
    {
        private RelativeLayout normalHeader;
        private LinearLayout searchHeader;
        private EditText searchEditText;
        private SmartTextView activeOrderTextView;
        public TextView noCartsTV;
        private Button clearButton;
        private Android.Support.Constraints.ConstraintLayout filterRelativeLayout;
        private TextView storeNameTextView;
        private ImageView filterIcon;
        private AdminOrdersRecyclerView adminOirderRecyclerView;
        private RecyclerView filterRecyclerView;

        /// <summary>
        /// The getter reads the inspector's Orders list size, while the setter stores nothing and
        /// only redraws the count label through setOrderCount with the bound value.
        /// </summary>
        public Int32 OrderCount
        {
            get => ViewModel.orderListModelInspector.Orders.Count;
            set => setOrderCount(value);
        }

        private bool _isFiltered;
        /// <summary>
        /// Setting this through the binding stores the flag and tints the filter icon; it relies on
        /// filterIcon, which setNavBar assigns.
        /// </summary>
        public bool isFiltered
        {
            get => _isFiltered;
            set
            {
                _isFiltered = value;
                setFilterButtonColor(isFiltered);
            }
        }

        private bool _isCartFiltered;
        /// <summary>
        /// Same pattern as isFiltered, but it tints the cart-scan icon.
        /// </summary>
        public bool isCartFiltered
        {
            get => _isCartFiltered;
            set
            {
                _isCartFiltered = value;
                setScanCartButtonColor(isCartFiltered);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // clearButton is looked up first because the second overrideFonts call passes it in.
            clearButton = FindViewById<Button>(Resource.Id.clearSearchButton);
            this.overrideFonts(false);
            this.overrideFonts(true, clearButton);

            // setNavBar assigns normalHeader, searchHeader, searchEditText, filterIcon and
            // filterRelativeLayout, which the later handlers and setters use.
            this.setNavBar();

            var pullToRefresh = FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            pullToRefresh.SetOnRefreshListener(new PullToRefreshListener(async () =>
            {
                // The completion callback is posted to the UI thread because it stops the
                // SwipeRefreshLayout spinner.
                ViewModel.Refresh(()=> RunOnUiThread(() =>
                {
                    pullToRefresh.Refreshing = false;
                }));
            }));

            activeOrderTextView = FindViewById<SmartTextView>(Resource.Id.activeOrderTextView);
            noCartsTV = FindViewById<TextView>(Resource.Id.noCartsTV);

            storeNameTextView = FindViewById<TextView>(Resource.Id.storeNameTextView);
        }

        protected override void LoadView()
        {
            base.LoadView();
            this.adminOirderRecyclerView = FindViewById<AdminOrdersRecyclerView>(Resource.Id.orderListRecyclerView);
            this.adminOirderRecyclerView.SetAdapter();

            var adapter = new AdminOrderFilterRecyclerAdapter(this);
            this.filterRecyclerView = FindViewById<RecyclerView>(Resource.Id.filterRecyclerView);
            // Vertical list, not reversed.
            this.filterRecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
            this.filterRecyclerView.SetAdapter(adapter);

            var bindingSet = this.CreateBinding(this);
            // Each change of the inspector's OrderCount goes through the OrderCount setter, so the
            // label is rebuilt with the new value.
            bindingSet.For(v => v.OrderCount).To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.OrderCount).Apply();
            var items = this.CreateBinding(noCartsTV);
            items.For(view => view.Text).To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.emptyListString).Apply();
            var storeName = this.CreateBinding(storeNameTextView);
            storeName.For(l => l.Text).To<AdminOrderListViewModel>(vm => vm.StoreName).Apply();

            //Filter
            var isFilterBinding = this.CreateBinding(this);
            // Tints the filter icon whenever the inspector's isFilterOptionSelected changes.
            isFilterBinding.For(v => v.isFiltered).To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.isFilterOptionSelected);
            isFilterBinding.Apply();

            var isCartBinding = this.CreateBinding(this);
            isCartBinding.For(v => v.isCartFiltered).To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.isCartFilterSelected);
            isCartBinding.Apply();
        }


        private void setFilterButtonColor(bool filtered)
        {
            // Colours are resolved on each call. SrcAtop tints only the icon's visible pixels and
            // keeps its transparency.
            var blue = new Color(GetColor(Resource.Color.FilterButtonSelectedColor));
            var grey = new Color(GetColor(Resource.Color.FilterButtonDeselectedColor));
            var color = filtered ? blue : grey;
            filterIcon.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
        }

        private void setScanCartButtonColor(bool selected)
        {
            // The cart-scan icon is looked up on every call instead of being kept in a field.
            var btn = FindViewById<ImageView>(Resource.Id.scanCartImageView);
            var blue = new Color(GetColor(Resource.Color.FilterButtonSelectedColor));
            var grey = new Color(GetColor(Resource.Color.FilterButtonDeselectedColor));
            var color = selected ? blue : grey;
            btn.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
        }

        protected override void setNavBar()
        {
            base.setNavBar();

            //Search
            normalHeader = FindViewById<RelativeLayout>(Resource.Id.normalNavBarLayout);
            searchHeader = FindViewById<LinearLayout>(Resource.Id.searchNavBarLayout);
            // Starts hidden and fully transparent, so the first showSearch fades it in from zero.
            searchHeader.Alpha = 0;
            searchHeader.Visibility = ViewStates.Gone;

            searchEditText = FindViewById<EditText>(Resource.Id.searchTextEdit);
            searchEditText.Hint = Shared.LanguageUtils.LocalizedString("orderListSearchHint");
            // The search field takes digits only, set both as the input type and the raw input
            // type.
            var inputType = InputTypes.ClassNumber;
            searchEditText.InputType = inputType;
            searchEditText.SetRawInputType(inputType);

            FrameLayout searchImageView = FindViewById<FrameLayout>(Resource.Id.searchImageView);
            safeClickImposer.Impose(searchImageView, showSearch);

            View menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            View backSeparator = FindViewById<View>(Resource.Id.separatorBack);
            // The separators copy their visibility from topNavBarView.
            menuSeparator.Visibility = topNavBarView.GetMenuSeparatorViewStates();
            backSeparator.Visibility = topNavBarView.GetBackSeparatorViewStates();

            //Filter
            FrameLayout filterBtn = FindViewById<FrameLayout>(Resource.Id.filterImageContainer);
            filterIcon = FindViewById<ImageView>(Resource.Id.filterImageView);
            safeClickImposer.Impose(filterBtn, showFilterView);

            //Filter View
            filterRelativeLayout = FindViewById<Android.Support.Constraints.ConstraintLayout>(Resource.Id.filterRelativeLayout);
            filterRelativeLayout.Visibility = ViewStates.Gone;
            filterRelativeLayout.Alpha = 0;
            // Tapping the overlay closes it, and hideFilterView also applies the filter.
            filterRelativeLayout.SetOnClickListener(new OnClickListener(hideFilterView));
            
            //CartScan
            FrameLayout cartScanBtn = FindViewById<FrameLayout>(Resource.Id.scanCartImageContainerView);
            // The cart-scan tap goes straight to the view model.
            safeClickImposer.Impose(cartScanBtn, ViewModel.ScanCartButtonClicked);
        }

        private void showSearch()
        {
            // With 200 ms the delayed task sleeps 220 ms, so the final visibility is set just
            // after the 200 ms fade has finished.
            var duration = 200;

            //Avoids flickering glitch on first show search
            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(duration * 1.1));
                RunOnUiThread(() =>
                {
                    normalHeader.Visibility = ViewStates.Gone;
                    searchHeader.Visibility = ViewStates.Visible;
                });
            });

            // The search header must be visible before its fade-in can be seen. The normal header
            // is only set to Gone by the delayed task.
            searchHeader.Visibility = ViewStates.Visible;
            normalHeader.Animate().Alpha(0).SetDuration(duration).Start();
            searchHeader.Animate().Alpha(1).SetDuration(duration).Start();

            var cancelButton = FindViewById<TextView>(Resource.Id.cancelButton);
            // The cancel and clear handlers are set again each time search is shown.
            safeClickImposer.Impose(cancelButton, hideSearch);

            // Emptying the text raises TextChanged. While the handler is attached, search then
            // clears ViewModel.SearchString and hides the clear button.
            clearButton.SetOnClickListener(new OnClickListener(() =>
            {
                searchEditText.Text = "";
            }));

            // On empty text the clear button is hidden here. Otherwise it keeps whatever state
            // search last gave it.
            if (string.IsNullOrEmpty(searchEditText.Text))
            {
                clearButton.Visibility = ViewStates.Gone;
            }

            searchEditText.RequestFocus();
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager?.ShowSoftInput(searchEditText, ShowFlags.Implicit);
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

            // The normal header is made visible first so it can fade in while the search header
            // fades out.
            normalHeader.Visibility = ViewStates.Visible;
            normalHeader.Animate().Alpha(1).SetDuration(duration).Start();
            searchHeader.Animate().Alpha(0).SetDuration(duration).Start();

            // Clearing the text resets ViewModel.SearchString through the search handler when it
            // is attached.
            searchEditText.Text = "";

            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            // Hides the keyboard using the focused view's window token, then drops focus. Both
            // steps are skipped when nothing has focus.
            inputMethodManager?.HideSoftInputFromWindow(CurrentFocus?.WindowToken, HideSoftInputFlags.None);
            CurrentFocus?.ClearFocus();
        }

        private void showFilterView()
        {
            var duration = 200;

            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(duration * 1.1));
                RunOnUiThread(() =>
                {
                    filterRelativeLayout.Visibility = ViewStates.Visible;
                    // Alpha is set to 1 again after the delay, matching the animation's end value.
                    filterRelativeLayout.Alpha = 1;
                });
            });

            filterRelativeLayout.Visibility = ViewStates.Visible;
            filterRelativeLayout.Animate().Alpha(1).SetDuration(duration).Start();
        }

        private void hideFilterView()
        {
            var duration = 200;

            Task.Run(() =>
            {
                System.Threading.Thread.Sleep((int)(duration * 1.1));
                RunOnUiThread(() =>
                {
                    filterRelativeLayout.Visibility = ViewStates.Gone;
                    filterRelativeLayout.Alpha = 0;
                });
            });

            // Fades out now; the layout becomes Gone about 220 ms later.
            filterRelativeLayout.Animate().Alpha(0).SetDuration(duration).Start();

            // Closing the overlay is where filtering happens: the inspector's current FilterList
            // is passed back to its Filter method.
            ViewModel.orderListModelInspector.Filter(ViewModel.orderListModelInspector.FilterList);
        }

        private void search(object sender, TextChangedEventArgs e)
        {
            // Each keystroke pushes the whole text into ViewModel.SearchString, and the clear
            // button shows only while text is present.
            var str = e.Text.ToString();
            ViewModel.SearchString = str;
            ViewStates visibility = String.IsNullOrEmpty(str) ? ViewStates.Gone : ViewStates.Visible;
            clearButton.Visibility = visibility;
        }

        private void setOrderCount(Int32? value = null)
        {
            // While ordering is inactive, the label shows the serviceInactive key and the count is
            // skipped.
            if (ViewModel.selectedStoreActivityModelInspector.IsOrderingInActive)
            {
                activeOrderTextView.Key = "serviceInactive";
                return;
            }
            // A null value, as from translateTextWidgets, falls back to the inspector's
            // OrderCount. For example, 5 unfiltered gives "<b>5</b> " plus the localized
            // activeOrdersNumber, with the number shown in bold by Html.FromHtml.
            var orderCount = value ?? ViewModel.orderListModelInspector.OrderCount;
            var partialString = ViewModel.orderListModelInspector.IsFiltered
                ? Shared.LanguageUtils.LocalizedString("filteredOrdersNumber")
                : Shared.LanguageUtils.LocalizedString("activeOrdersNumber");
            var orderCountString = "<b>" + orderCount + "</b> " + partialString;
            activeOrderTextView.TextFormatted = Html.FromHtml(orderCountString);
        }

        /// <summary>
        /// Admin login is never offered from this screen.
        /// </summary>
        protected override bool CanShowAdminLogin() => false;

        protected override void OnResume()
        {
            base.OnResume();
            // Handlers are added here and removed in OnPause, so each resume holds one
            // subscription.
            searchEditText.TextChanged += search;
            searchEditText.EditorAction += CloseKeyboardOnDonePressed;
            // This runs after the TextChanged handler is attached, so restoring the text also sets
            // SearchString again.
            restoreSearch();

            // Store selection is only clickable when a store name is already shown at resume time.
            if (!String.IsNullOrEmpty(storeNameTextView.Text))
            {
                var storeSelectionLayout = FindViewById<RelativeLayout>(Resource.Id.storeNameRelativeLayout);
                safeClickImposer.Impose(storeSelectionLayout, ViewModel.GoStoreSelection);
            }
        }

        private void restoreSearch()
        {
            // A non-empty saved term reopens the search header. An empty one runs hideSearch,
            // which also clears the field and hides the keyboard.
            var searchTerm = ViewModel.orderListModelInspector.getSearchTerm();
            searchEditText.Text = searchTerm;
            if (!String.IsNullOrEmpty(searchTerm))
            {
                showSearch();
            }
            else
            {
                hideSearch();
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            searchEditText.TextChanged -= search;
            searchEditText.EditorAction -= CloseKeyboardOnDonePressed;
            System.GC.Collect();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            // Returns without navigating if a back press is already being handled or the
            // interception check returns false. Otherwise the flag is set before GoBack, so
            // repeated presses don't navigate twice.
            if (base.backPressed || !onInterceptBackNavigation())
            {
                return;
            }
            base.backPressed = true;
            ViewModel.GoBack();
        }

        protected override void translateTextWidgets()
        {
            // After a language change both lists rebind their rows, and setOrderCount runs with no
            // value so it reads the current count.
            this.adminOirderRecyclerView.GetAdapter().NotifyDataSetChanged();
            this.filterRecyclerView.GetAdapter().NotifyDataSetChanged();
            setOrderCount();
        }
        protected override int getContentView()
        {
            // Layout inflated for this activity.
            return Resource.Layout.view_admin_order_list;
        }
    }
}
