/*
 * Base activity for screens with a side drawer menu built from the view model's menu components.
 * OnCreate sets the subclass layout and then wires the version label, the list adapter, the drawer
 * openers and the admin login button, so all of these views must be in that layout. The adapter's
 * row, language and currency events are routed to the view model through handlers attached on
 * resume and detached on pause. A hidden tap sequence on the bottom area stores an admin flag in
 * shared preferences, after which the admin login button is shown.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared;
using Math = System.Math;
using Android.Graphics.Drawables;

namespace com.mivalin.android.core.sdk
{
  [Activity(Label = "MenuableActivity")]
  public abstract class MenuableActivity<TViewModel> : BaseView<TViewModel>, DrawerLayout.IDrawerListener where TViewModel : MenuViewModel
  {
    /// <summary>
    /// Time of day by which the next admin tap must come to continue the current sequence.
    /// </summary>
    private TimeSpan maxTimeBetweenTaps;
    /// <summary>
    /// Countdown for the admin tap sequence; admin mode is unlocked when it drops below zero.
    /// </summary>
    private int adminTapCount;
    private DrawerLayout drawerLayout;
    private ListView menuListView;
    private MenuListAdapter menuAdapter;
    private readonly int REQUEST_CAMERA = 1;
    /// <summary>
    /// Layout resource id set as content in OnCreate; it must contain the drawer, the menu list and
    /// the buttons looked up by id.
    /// </summary>
    protected abstract int getContentView();

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
      // Must follow base.OnCreate and come before HandleMenu, which looks up views in this layout.
      SetContentView(getContentView());
      HandleMenu(ViewModel.getMenuComponents());
    }

    private void HandleMenu(List<MenuComponent> componnents)
    {
      FindViewById<SmartTextView>(Resource.Id.versionTextView).Text = "App by Mivalin " + SmartResolver.GetInstance<IVersionProvider>().provideCombined();
      // Reordering happens before the adapter is built from ViewModel.components.
      ViewModel.ReOrderMenu(componnents);
      handleMenuList();
      handleDrawer();
      showAdminLoginButtonIfNeeded();
      // Starting the window at the current time makes the first bottom-area tap start a new
      // sequence.
      maxTimeBetweenTaps = DateTime.Now.TimeOfDay;
    }

    /// <summary>
    /// Returns false when the back press was used to close an open drawer, and true to let normal
    /// back navigation go on.
    /// </summary>
    protected virtual bool onInterceptBackNavigation()
    {
      if (isDrawerOpen())
      {
        CloseDrawer();
        return false;
      }
      return true;
    }

    private void handleMenuList()
    {
      menuListView = FindViewById<ListView>(Resource.Id.menuListView);
      menuAdapter = new MenuListAdapter(ViewModel.components, this);
      menuAdapter.adminSignOutClickListener = ViewModel.GoAdminSignOut;
      // The adapter also acts as the item click listener and raises the row events handled below.
      menuListView.OnItemClickListener = menuAdapter;
      menuListView.Adapter = menuAdapter;
    }

    private void handleDrawer()
    {
      drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
      drawerLayout.AddDrawerListener(this);

      var buttonLayout = FindViewById<LinearLayout>(Resource.Id.navBtnLayout);
      // The nav button and the menu layout both open the drawer through the click imposer.
      safeClickImposer.Impose(buttonLayout, openMenu);
      var menuLayout = FindViewById<ViewGroup>(Resource.Id.menuLayout);
      safeClickImposer.Impose(menuLayout, openMenu);
    }

    protected void openMenu()
    {
      drawerLayout?.OpenDrawer(GravityCompat.Start);
    }

    protected void setDrawerLocked(bool locked)
    {
      // The locked mode keeps the drawer closed against user gestures; unlocked restores them.
      drawerLayout?.SetDrawerLockMode(locked ? DrawerLayout.LockModeLockedClosed : DrawerLayout.LockModeUnlocked);
    }

    private void showAdminLoginButtonIfNeeded()
    {
      var adminButton = FindViewById<SmartTextView>(Resource.Id.adminLoginButton);
      setAdminLoginButton(adminButton);
      var bottomViewBtn = FindViewById<LinearLayout>(Resource.Id.bottomLinearLayout);
      // There are three outcomes. If admin login is not allowed, the button is hidden and the tap
      // area is disabled. If the admin flag is stored, the button is shown and the tap area is
      // disabled. Otherwise the button stays hidden and the bottom area counts taps.
      if (!CanShowAdminLogin())
      {
        adminButton.Visibility = ViewStates.Gone;
        bottomViewBtn.SetOnClickListener(null);
        return;
      }
      var sharedPreferences = GetSharedPreferences("Admin", 0);
      var isAdmin = sharedPreferences.GetBoolean("isAdmin", false);
      if (isAdmin)
      {
        adminButton.Visibility = ViewStates.Visible;
        safeClickImposer.Impose(adminButton, ViewModel.PromptAdminLogin);
        bottomViewBtn.SetOnClickListener(null);
      }
      else
      {
        adminButton.Visibility = ViewStates.Gone;
        // Each tap on the bottom area goes to becomeAdminTap.
        var clickListener = new OnClickListener(becomeAdminTap);
        bottomViewBtn.SetOnClickListener(clickListener);
      }
    }

    private void setAdminLoginButton(SmartTextView adminButton)
    {
      SpannableString content = new SpannableString(LanguageUtils.LocalizedString("adminLogin"));
      // Underlines the whole localized label; translateTextWidgets applies it again on a language
      // change.
      content.SetSpan(new UnderlineSpan(), 0, content.Length(), 0);
      adminButton.SetText(content, TextView.BufferType.Spannable);
    }

    protected virtual bool CanShowAdminLogin()
    {
      // Every user type except Operator may see the admin login.
      return !(ViewModel.GetUserLifecycleManager().GetUserType() == LifecycleUserType.Operator);
    }

    private void becomeAdminTap()
    {
      TimeSpan currentTime = DateTime.Now.TimeOfDay;

      // A tap after the window restarts the countdown at 8, and a tap within 1.5 seconds of the
      // previous one decrements it. After a restart, nine more quick taps take it from 8 to -1, so
      // ten taps in all.
      if (TimeSpan.Compare(currentTime, maxTimeBetweenTaps) == 1)
      {
        maxTimeBetweenTaps = currentTime.Add(TimeSpan.FromSeconds(1.5));
        adminTapCount = 8;
      }
      else
      {
        maxTimeBetweenTaps = currentTime.Add(TimeSpan.FromSeconds(1.5));
        adminTapCount -= 1;
      }

      // Once below zero, the flag is committed and the button logic runs again, which now shows
      // the admin button and removes the tap listener.
      if (adminTapCount < 0)
      {
        var sharedPreferences = GetSharedPreferences("Admin", FileCreationMode.Private);
        var myEdit = sharedPreferences.Edit();
        myEdit.PutBoolean("isAdmin", true);
        myEdit.Commit();

        showAdminLoginButtonIfNeeded();
      }
    }

    protected virtual void RowClicked(object sender, MenuComponent component)
    {
      switch (component)
      {
        case MenuComponent.Cart:
          // Cart clicks, like Reset and NewOrder clicks, are ignored while the view model is
          // loading.
          if (ViewModel.IsLoading) break;
          if (ViewModel.GetAppConfiguration().userFlowConfiguration.allowMultipleCarts)
          {
            ViewModel.AddMultipleCarts();
          }
          else
          {
            ViewModel.AddCart.Execute();
          }
          break;
        case MenuComponent.EditOwnedBags:
          ViewModel.editOwnedBags();
          break;
        case MenuComponent.Reset:
        case MenuComponent.NewOrder:
          if (ViewModel.IsLoading) break;
          ViewModel.ReleaseOrder();
          break;
        case MenuComponent.History:
          SmartNavigator.Instance.Navigate<HistoricalTransactionsViewModel>(null);
          break;
        case MenuComponent.Eula:
          EulaClicked();
          break;
        case MenuComponent.Mock:
          ViewModel.SwitchToOffline.Execute();
          break;
        case MenuComponent.ExitEditMode:
          // An order being edited that has no carts is not finished here; instead an alert is
          // shown that resumes the scanner when dismissed. A null order goes straight to
          // finishEditingOrder.
          if (ViewModel.GetSmartOrder() != null && ViewModel.GetSmartOrder().carts.Count == 0)
          {
            SmartPopup.Instance.Alert(new OrderWithoutCartEditModeSmartException(), null, () => SmartResolver.GetInstance<IScannerManager>().Resume(false));
          }
          else
          {
            ViewModel.finishEditingOrder();
          }
          break;
        case MenuComponent.RetailerDeepLink:
          ViewModel.NavigateToRetailDeepLink();
          break;
        default:
          // Components not listed above are passed on to the admin handler.
          adminRowClickHandler(component);
          break;
      }
    }

    private void adminRowClickHandler(MenuComponent component)
    {
      var adminViewModel = ViewModel as AdminMenuViewModel;
      // Admin components are ignored when the view model is not an AdminMenuViewModel, and
      // components not matched below do nothing.
      if (adminViewModel == null)
      {
        return;
      }

      switch (component)
      {
        case MenuComponent.AdminOrders:
          adminViewModel.GoOrders();
          break;
        case MenuComponent.AdminWaves:
          adminViewModel.GoWaves();
          break;
        case MenuComponent.Sampling:
          adminViewModel.GoSampling();
          break;
        case MenuComponent.AdminStoreSelection:
          adminViewModel.GoStoreSelection();
          break;
        case MenuComponent.ChangeServer:
          adminViewModel.GoChangeServer();
          break;
        case MenuComponent.ChangePassword:
          adminViewModel.showChangePasswordUserDialog();
          break;
        case MenuComponent.SwitchScanner:
          adminViewModel.switchScannerComponent();
          break;
        case MenuComponent.ManagerApproval:
          adminViewModel.showManagerApprovalBarcode();
          break;
      }
    }

    private void changeLanguage(object sender, Language lang)
    {
      // The primary code is tried first, then the additional code; the drawer closes only when one
      // of them is supported.
      if (ViewModel.isLanguageSupported(lang.code))
      {
        CloseDrawer();
        LanguageUtils.SetLanguage(lang.code);
      }
      else
      {
        if (lang.additionalCode != null && ViewModel.isLanguageSupported(lang.additionalCode))
        {
          CloseDrawer();
          LanguageUtils.SetLanguage(lang.additionalCode);
          return;
        }
        // Reverts the adapter's language selection before offering the system locale settings.
        menuAdapter.revert(0);
        SmartPopup.Instance.Confirm(new SmartException(90402, ExceptionLevel.Approve), lang.localName, (confirm) =>
        {
          if (confirm)
          {
            // Uses request code 0, and the result arrives in BaseView.OnActivityResult.
            StartActivityForResult(new Intent(Android.Provider.Settings.ActionLocaleSettings), 0);
          }
        });
      }
    }
    private void changeCurrency(object sender, string culture)
    {
      CultureUtils.SetCulture(culture);
      // Clears the cached currency number format before the screen is reloaded under the new
      // culture.
      Shared.MivaLin.Views.Converters.SmartCurrency.numberFormatInfo = null;
      Reload();
    }
    private void EulaClicked()
    {
      // The drawer closes whichever way the EULA popup ends.
      SmartPopup.Instance.ShowEula(false, null, (confirmed) =>
      {
        CloseDrawer();
      });
    }
    protected void CloseDrawer()
    {
      if (isDrawerOpen())
      {
        drawerLayout?.CloseDrawer(GravityCompat.Start);
      }
    }
    private bool isDrawerOpen()
    {
      // Returns false while no drawer has been found.
      return drawerLayout?.IsDrawerOpen(GravityCompat.Start) ?? false;
    }
    public virtual void OnDrawerClosed(View drawerView)
    {
      closeDropdowns();
    }
    public virtual void OnDrawerOpened(View drawerView)
    {
      if (ViewModel.components == null)
        return;
      // The list is refreshed on opening only when the menu contains the Items component.
      if (ViewModel.components.IndexOf(MenuComponent.Items) != -1)
        menuAdapter?.NotifyDataSetChanged();
    }
    public void OnDrawerSlide(View drawerView, float slideOffset)
    {
    }
    public void OnDrawerStateChanged(int newState)
    {
    }
    protected override void OnResume()
    {
      base.OnResume();
      if (menuAdapter == null) return;
      // Each handler added here is removed in OnPause, so repeated resumes do not add duplicates.
      menuAdapter.RowClicked += RowClicked;
      menuAdapter.LanguageSelected += changeLanguage;
      menuAdapter.CurrencySelected += changeCurrency;
      menuAdapter.handsFreeToggleChanged += ViewModel.handleOnHandsFreeEnabled;
    }
    protected override void OnPause()
    {
      base.OnPause();
      if (menuAdapter == null) return;
      // An open drawer is closed when the screen pauses.
      if (isDrawerOpen())
      {
        CloseDrawer();
      }
      menuAdapter.RowClicked -= RowClicked;
      menuAdapter.LanguageSelected -= changeLanguage;
      menuAdapter.CurrencySelected -= changeCurrency;
      menuAdapter.handsFreeToggleChanged -= ViewModel.handleOnHandsFreeEnabled;
    }

    protected override void OnDestroy()
    {
      // The list is detached from the adapter before the adapter is disposed, and both happen
      // before the base teardown.
      if (menuListView != null)
      {
        menuListView.OnItemClickListener = null;
        menuListView.Adapter = null;
      }
      if (menuAdapter != null)
      {
        menuAdapter.Dispose();
        menuAdapter = null;
      }
      base.OnDestroy();
    }

    private void closeDropdowns()
    {
      var views = findDropdownSubviews(menuListView);
      if (views.Count > 0)
      {
        foreach (var view in views)
        {
          view.HideDropdown(false);
        }
      }
    }

    /// <summary>
    /// Collects dropdown views under root, depth first; the children of a dropdown are not
    /// searched.
    /// </summary>
    private List<SmartDropdownView> findDropdownSubviews(ViewGroup root)
    {
      var subviews = new List<SmartDropdownView>();
      for (int i = 0; i < root.ChildCount; i++)
      {
        View child = root.GetChildAt(i);
        if (child is SmartDropdownView)
        {
          subviews.Add(child as SmartDropdownView);
          continue;
        }
        if (child is ViewGroup)
        {
          subviews.AddRange(findDropdownSubviews(child as ViewGroup));
        }
      }
      return subviews;
    }

    private List<MenuComponent> RemoveComponnentForMinimalMenu(List<MenuComponent> componnents)
    {
      // In minimal-menu mode, History is removed and, when a device is present, its id is appended
      // to the version label. The list is changed in place and also returned.
      if (ViewModel.GetUnmutableAttributes().showMinimalMenuOnly)
      {
        componnents.Remove(MenuComponent.History);
        TextView versionLabel = FindViewById<TextView>(Resource.Id.versionTextView);
        if (DeviceUtils.hasDevice())
        {
          versionLabel.Text = versionLabel.Text + " | " + DeviceUtils.getId();
        }
      }
      return componnents;
    }

    protected override void translateTextWidgets()
    {
      // Refreshes the underlined admin label, which the tree walk in BaseView does not restyle.
      setAdminLoginButton(FindViewById<SmartTextView>(Resource.Id.adminLoginButton));
    }
  }
}
