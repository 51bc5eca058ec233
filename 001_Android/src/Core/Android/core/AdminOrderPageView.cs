/*
 * Runs an Android screen for one admin order, with three tabs (status, interventions, products)
 * that are fragments sharing one container and switched by show/hide transactions. OnCreate wires
 * the layout, dots menu, fragments, tab buttons and pull-to-refresh, then opens the tab stored in
 * the view model's currentTab, which each tab tap also updates. LoadView binds view-model values
 * to fragment properties and to setter-driven properties on this activity, whose setters act as
 * triggers. The dots menu opens over a dark backdrop and both fade in or out over 250 ms.
 */
using System;
using System.Timers;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Support.Constraints;
using Android.Support.V4.Widget;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Animation;

using Shared;
using com.mivalin.android.core.sdk;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using System.Threading.Tasks;

namespace com.mivalin.android.core
{
	[Activity(Label = "AdminOrderPageView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AdminOrderPageView : BaseView<AdminOrderPageViewModel>, IFragmentClickDelegate
    {

		/// <summary>
		/// Tags let initializeFragments and LoadFragment find fragments the FragmentManager already
		/// holds, so existing instances are reused rather than added twice.
		/// </summary>
		private readonly string StatusFragmentTag = "StatusFragment";
		private readonly string ProductsFragmentTag = "ProductsFragment";
		private readonly string InterventionFragmentTag = "InterventionFragment";

		/// <summary>
		/// Parsed from the localized "isLtr" string in OnCreate; each tab handler uses it to pick
		/// which dummy views are shown.
		/// </summary>
		private bool isLtr;

		// menu
		private DotsMenuAdapter menuAdapter;

		private ListView menuList;
		private FrameLayout darkView;
		// buttons
		private SmartButton statusBtn;
		private SmartButton interventionBtn;
		private SmartButton productsBtn;

		// fragments
		private AdminOrderStatusView orderStatusFragment;
		private AdminOrderInterventionsView orderInterventionsFragment;
		private AdminOrderProductsView orderProductsFragment;

		// intervention count bubble
		TextView interventionCount;
		View dummyView0;
		View dummyView1;
		View dummyView2;

		/// <summary>
		/// The getter always returns true and the setter ignores its value: every value the binding
		/// pushes makes the status fragment and the view model run their order-updated handling.
		/// </summary>
		public bool orderUpdated 
		{
			get {
				return true;
			}

			set {
				if (orderStatusFragment != null) {
					orderStatusFragment.OrderUpdated ();
				}
				ViewModel.OrderUpdated ();
			}
		}

		/// <summary>
		/// The getter parses the bubble text and gives 0 when it is not a number. Setting 0 only
		/// hides the bubble and leaves the previous text in place.
		/// </summary>
		public int unapprovedInterventionCount
		{
			get {
				int parsedValue;
				int.TryParse (interventionCount.Text, out parsedValue);
				return parsedValue;
			}

			set {
				if (value == 0) {
					interventionCount.Visibility = ViewStates.Gone;
				} else {
					interventionCount.Text = value.ToString ();
					interventionCount.Visibility = ViewStates.Visible;
				}
			}
		}

		/// <summary>
		/// Binding target only: any pushed value, true or false, reloads the adapter with the view
		/// model's current menu components.
		/// </summary>
		public bool shouldReloadMenu
		{
			get {
				return false;
			}

			set {
				menuAdapter.setComponents(ViewModel.menuComponnents);
			}
		}

		SwipeRefreshLayout refrshLayout;
		View offlineView;
		/// <summary>
		/// True shows the offline view and hides the refresh layout, false does the reverse; the
		/// getter reads the view model, not the views.
		/// </summary>
		public bool isOffline
		{
			get {
				return ViewModel.isOffline;
			}
			set {
				offlineView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
				refrshLayout.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
			}
		}

		#region Activity Life-Cycle
		/// <summary>
		/// Order matters: fragments must exist before fragmentDelegate is set below, and the
		/// buttons, dummy views and isLtr must be assigned before the initial tab action runs.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.view_admin_order_page);

			this.overrideFonts (false, null);

			setNavBar ();
			setMenu ();
			initializeFragments ();

			// Initialize tab buttons
			statusBtn = FindViewById<SmartButton> (Resource.Id.statusButton);
			statusBtn.SetOnClickListener (new OnClickListener (StatusButtonTapped));

			interventionBtn = FindViewById<SmartButton> (Resource.Id.interventionButton);
			interventionBtn.SetOnClickListener (new OnClickListener (interventionButtonTapped));

			productsBtn = FindViewById<SmartButton> (Resource.Id.productsButton);
			productsBtn.SetOnClickListener (new OnClickListener (productsButtonTapped));

			darkView = FindViewById<FrameLayout> (Resource.Id.adminOrderDarkView);
			darkView.SetOnClickListener (new OnClickListener (darkViewOnClick));

			dummyView0 = FindViewById (Resource.Id.dummyView0);
			dummyView1 = FindViewById (Resource.Id.dummyView1);
			dummyView2 = FindViewById (Resource.Id.dummyView2);

			interventionCount = FindViewById<TextView> (Resource.Id.interventionNumberTV);

			overrideFonts (true, statusBtn);

			orderStatusFragment.fragmentDelegate = this;

			// Enables animation for layout changes in the button row, including when a child such
			// as the intervention count bubble appears or disappears.
			var layout = FindViewById<ViewGroup>(Resource.Id.buttonsLayout);
			LayoutTransition lt = layout.LayoutTransition;
			lt.EnableTransitionType (LayoutTransitionType.Changing);
			lt.EnableTransitionType (LayoutTransitionType.ChangeAppearing);
			lt.EnableTransitionType (LayoutTransitionType.ChangeDisappearing);

			isLtr = bool.Parse (LanguageUtils.LocalizedString ("isLtr"));

			// The enum value of currentTab indexes this array, so its numeric values must follow
			// this order (Status, Intervention, Products); any other value throws.
			Action[] actions = {
				StatusButtonTapped,
				interventionButtonTapped,
				productsButtonTapped
			};
			Action scrollTo = actions[(int)ViewModel.currentTab];
			scrollTo ();

			refrshLayout = FindViewById<SwipeRefreshLayout> (Resource.Id.pullToRefresh);
			// Pull-to-refresh asks the view model to reload and passes a callback that stops the
			// spinner on the UI thread, whatever thread the view model invokes it from.
			refrshLayout.SetOnRefreshListener(new PullToRefreshListener(() => 
			{
				ViewModel.refresh(new Action(() => {
					
					this.RunOnUiThread (() => {
						refrshLayout.Refreshing = false;
					});

				}));
			}));

			offlineView = FindViewById<View> (Resource.Id.offlineView);
			View offlineButton = FindViewById<View> (Resource.Id.offlineButton);
			// The offline retry passes no callback, since no spinner is running in this state.
			safeClickImposer.Impose (offlineButton, () => 
			{
				ViewModel.refresh(null);
			});
		}

		protected override void LoadView()
		{
			var set = this.CreateBindingSet<AdminOrderPageView, AdminOrderPageViewModel> ();
			set.Bind(orderInterventionsFragment).For(v => v.interventionResults).To(vm => vm.adminOrderDetailsTabsModelInspector.InterventionResults);
			set.Bind (orderProductsFragment).For (v => v.scannedItems).To (vm => vm.adminOrderDetailsTabsModelInspector.SortedScannedItems);

			set.Bind (this).For (v => v.unapprovedInterventionCount).To (vm => vm.interventionModelInspector.UnapprovedInterventionCount);
			set.Bind(this).For(v => v.orderUpdated).To(vm => vm.adminOrderModelInspector.orderUpdated);


			set.Bind (this).For (v => v.shouldReloadMenu).To (vm => vm.UpdateMenuList);
			set.Bind (this).For (v => v.isOffline).To (vm => vm.isOffline);
			set.Apply ();
			base.LoadView ();
		}
		#endregion

		#region Fragment Management

		/// <summary>
		/// Reuses fragments found by tag and otherwise creates new instances without adding them;
		/// LoadFragment adds each one the first time its tab opens.
		/// </summary>
		void initializeFragments ()
		{
			var sFragment = this.FragmentManager.FindFragmentByTag (StatusFragmentTag);
			if (sFragment != null) {
				orderStatusFragment = (AdminOrderStatusView)sFragment;
			} else {
				orderStatusFragment = new AdminOrderStatusView ();
			}

			var iFragment = this.FragmentManager.FindFragmentByTag (InterventionFragmentTag);
			if (iFragment != null) {
				orderInterventionsFragment = (AdminOrderInterventionsView)iFragment;
			} else {
				orderInterventionsFragment = new AdminOrderInterventionsView ();
			}

			var pfragg = this.FragmentManager.FindFragmentByTag (ProductsFragmentTag);
			if (pfragg != null) {
				orderProductsFragment = (AdminOrderProductsView)pfragg;
			} else {
				orderProductsFragment = new AdminOrderProductsView ();
			}
		}

		#endregion

		#region Menu
		void setMenu ()
		{
			// The adapter starts with the view model's components; later pushes to
			// shouldReloadMenu replace them.
			var comp = ViewModel.menuComponnents;

			menuList = this.FindViewById<ListView> (Resource.Id.dotsMenuListView);
			menuAdapter = new DotsMenuAdapter (comp, this);
			menuAdapter.menuDelegate = ViewModel.dotsMenuDelegate;
			menuList.OnItemClickListener = menuAdapter;
			menuList.Adapter = menuAdapter;

			var strings = new List<string>();
			strings.Add("swapDevice");

			// The width is text width plus icon plus margins plus 20 dp; e.g. text 100 px, icon 24
			// px, margin 8 px gives 100 + 32 + 16 + Convert(20). The cast requires the list's
			// parent to supply margin layout params.
			var layout = (ViewGroup.MarginLayoutParams)menuList.LayoutParameters;
			// Compute the length of the longest text to set the drop down width based on it 
			float longest = SmartTextUtils.CalculateTextViewWidth (strings.ToArray (), Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemTextSize));
			int invMargin = Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemMargin);
			int invWidth = Resources.GetDimensionPixelSize(Resource.Dimension.dotsMenuItemIconSize) + invMargin;
			layout.Width = (int)longest + invWidth + (invMargin*2) + DpiToPixelConverter.Convert (20);
			menuList.LayoutParameters = layout;

			RelativeLayout menuLayout = FindViewById<RelativeLayout> (Resource.Id.menuLayout);
			menuLayout.SetOnClickListener (new OnClickListener (menuHandlerAction));

			var set = this.CreateBindingSet<AdminOrderPageView, AdminOrderPageViewModel> ();
			set.Bind (this).For (v => v.shouldReloadMenu).To (vm => vm.UpdateMenuList);
			set.Apply ();
		}
		/// <summary>
		/// Toggles on Gone, which hideMenu sets only after its fade ends, so a tap during the
		/// fade-out counts as the menu still being open.
		/// </summary>
		void menuHandlerAction()
		{
			if(menuList.Visibility == ViewStates.Gone) {
				showMenu ();
			} else {
				hideMenu ();
			}
		}
		void showMenu()
		{
			darkView.Visibility = ViewStates.Visible;
			menuList.Visibility = ViewStates.Visible;
			menuList.Animate ().Alpha (1).SetDuration (250).Start ();
			darkView.Animate ().Alpha (1).SetDuration (250).Start ();
		}
		/// <summary>
		/// Fades both views, waits 250 ms on a worker thread to match the animation, then sets Gone
		/// on the UI thread so the hidden views stop taking taps.
		/// </summary>
		async void hideMenu()
		{
			menuList.Animate ().Alpha (0).SetDuration (250).Start ();
			darkView.Animate ().Alpha (0).SetDuration (250).Start ();
			await Task.Run (() => {
				System.Threading.Thread.Sleep (250);
				this.RunOnUiThread (() => {
					menuList.Visibility = ViewStates.Gone;
					darkView.Visibility = ViewStates.Gone;
				});
			});
		}
		void darkViewOnClick()
		{
			hideMenu ();
		}

		#endregion

		#region Button Actions
		/// <summary>
		/// Each tab handler follows the same steps: record the tab, show its fragment, restyle the
		/// buttons, set the dummy-view pattern for the text direction, and ask the view model to
		/// look up the order.
		/// </summary>
		void StatusButtonTapped()
		{
			ViewModel.currentTab = AdminOrderDetailsIndex.Status;
			LoadFragment (orderStatusFragment);
			overrideButtonsFont (statusBtn);

			// Status shows all three dummy views left-to-right and hides all three right-to-left.
			if (isLtr) {
				dummyView0.Visibility = ViewStates.Visible;
				dummyView1.Visibility = ViewStates.Visible;
				dummyView2.Visibility = ViewStates.Visible;
			} else {
				dummyView0.Visibility = ViewStates.Gone;
				dummyView1.Visibility = ViewStates.Gone;
				dummyView2.Visibility = ViewStates.Gone;
			}

			ViewModel.lookupOrderIfNeeded (null);
		}

		void interventionButtonTapped()
		{
			ViewModel.currentTab = AdminOrderDetailsIndex.Intervention;
			LoadFragment (orderInterventionsFragment);
			overrideButtonsFont (interventionBtn, FindViewById<ConstraintLayout> (Resource.Id.interventionBTLayout));

			// Interventions shows views 1 and 2 left-to-right and views 0 and 1 right-to-left.
			if (isLtr) {
				dummyView0.Visibility = ViewStates.Gone;
				dummyView1.Visibility = ViewStates.Visible;
				dummyView2.Visibility = ViewStates.Visible;
			} else {
				dummyView0.Visibility = ViewStates.Visible;
				dummyView1.Visibility = ViewStates.Visible;
				dummyView2.Visibility = ViewStates.Gone;
			}

			ViewModel.lookupOrderIfNeeded (null);
		}

		void productsButtonTapped()
		{
			ViewModel.currentTab = AdminOrderDetailsIndex.Products;
			LoadFragment (orderProductsFragment);
			overrideButtonsFont (productsBtn);

			// Products shows only view 2 left-to-right and all three right-to-left.
			if (isLtr) {
				dummyView0.Visibility = ViewStates.Gone;
				dummyView1.Visibility = ViewStates.Gone;
				dummyView2.Visibility = ViewStates.Visible;
			} else {
				dummyView0.Visibility = ViewStates.Visible;
				dummyView1.Visibility = ViewStates.Visible;
				dummyView2.Visibility = ViewStates.Visible;
			}

			ViewModel.lookupOrderIfNeeded (null);
		}

		void overrideButtonsFont(SmartButton button, View layout = null)
		{
			// Each button gets true only when it is the tapped one, so exactly one tab is styled
			// as active.
			overrideFonts (button == statusBtn, statusBtn);
			overrideFonts (button == interventionBtn, interventionBtn);
			overrideFonts (button == productsBtn, productsBtn);
		}

		/// <summary>
		/// Returns early for null or an already visible fragment. Otherwise it adds the fragment
		/// under its tag if it is missing, shows it and hides the other two, each step committed as
		/// its own transaction.
		/// </summary>
		void LoadFragment (Android.App.Fragment fragment) {
			if (fragment == null) {
				return;
			}

			if (fragment.IsVisible)  {
				return;
			}

			if (fragment is AdminOrderStatusView) {

				var fragg = FragmentManager.FindFragmentByTag (StatusFragmentTag);
				if (fragg == null) {
					addFragment (StatusFragmentTag, orderStatusFragment);
				}
				showFragment (StatusFragmentTag);
				hideFragments (new string[]{ProductsFragmentTag, InterventionFragmentTag});

			} else if (fragment is AdminOrderProductsView) {

				var fragg = FragmentManager.FindFragmentByTag (ProductsFragmentTag);
				if (fragg == null) {
					addFragment (ProductsFragmentTag, orderProductsFragment);
				}
				showFragment (ProductsFragmentTag);
				hideFragments (new string[]{StatusFragmentTag, InterventionFragmentTag});

			} else if (fragment is AdminOrderInterventionsView) {

				var fragg = FragmentManager.FindFragmentByTag (InterventionFragmentTag);
				if (fragg == null) {
					addFragment (InterventionFragmentTag, orderInterventionsFragment);
				}
				showFragment (InterventionFragmentTag);
				hideFragments (new string[]{StatusFragmentTag, ProductsFragmentTag});
			} 
		}

		/// <summary>
		/// All tabs share the fragmentLayout container; the tag check repeats LoadFragment's, so a
		/// second call adds nothing.
		/// </summary>
		void addFragment(string tag, Android.App.Fragment fragment)
		{
			var fragg = FragmentManager.FindFragmentByTag (tag);
			if (fragg == null) {
				FragmentManager.BeginTransaction ().Add (Resource.Id.fragmentLayout, fragment, tag).Commit ();
			}
		}

		void showFragment(string tag)
		{
			var fragg = FragmentManager.FindFragmentByTag (tag);
			if (fragg == null) {
				return;
			}
			FragmentManager.BeginTransaction ().Show (fragg).Commit ();
		}

		/// <summary>
		/// Tags with no fragment, or a fragment that is already hidden, are skipped.
		/// </summary>
		void hideFragments(string[] tags)
		{
			foreach (string tag in tags) {
				var fragg = FragmentManager.FindFragmentByTag (tag);
				if (fragg != null && fragg.IsVisible) {
					FragmentManager.BeginTransaction ().Hide (fragg).Commit ();
				}
			}
		}

		#endregion
		/// <summary>
		/// A click reported by the status fragment switches to the products tab; clicks from any
		/// other fragment are ignored.
		/// </summary>
		void IFragmentClickDelegate.onClick(Android.App.Fragment fragment)
		{
			if (fragment is AdminOrderStatusView) {
				productsButtonTapped ();
			}
		}
		#region Events
		protected override void OnResume ()
		{
			base.OnResume ();

			// Subscribed on resume and removed on pause, so the handler is attached once and only
			// while the activity is in the foreground.
			menuAdapter.RowClicked += MenuAdapterRowClicked;
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			menuAdapter.RowClicked -= MenuAdapterRowClicked;
		}
		protected override void OnStop()
		{
			base.OnStop ();
			GC.Collect ();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();
			// Releases the bindings made in setMenu and LoadView once the activity is destroyed.
			this.ClearAllBindings ();
		}

		/// <summary>
		/// Passes the chosen row to the view model's menu delegate, then fades the menu out.
		/// </summary>
		void MenuAdapterRowClicked (object sender, DotsMenuComponent component)
		{
			ViewModel.dotsMenuDelegate.MenuComponentClicked (component);
			hideMenu ();
		}
		#endregion

		#region Override super protocol
		public override void OnBackPressed() {
			// The backPressed flag comes from the base class and is never reset here, so repeated
			// presses call GoBack only once.
			if (backPressed == false) {
				backPressed = true;
				ViewModel.GoBack ();
			}
		}
		#endregion
	}
}
