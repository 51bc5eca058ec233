/*
 * Base activity that ties a typed view model to the Android lifecycle, passing each create, start,
 * resume, pause, stop and destroy event on to it. OnCreate applies the theme, the layout direction
 * and the activity-stack registration. OnStart runs LoadView once per instance to request
 * permissions. The save and create paths write and read view model attributes through a Bundle
 * mediator. Flags carry state between callbacks: OnSaveInstanceState marks the activity as
 * backgrounded so the next OnResume can raise the charger event again. Language changes arrive
 * through the delegate callback and either reload the screen or retranslate the text widgets in
 * the view tree.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Shared;
using Exception = System.Exception;
using Math = System.Math;
using Action = System.Action;
using Android.Content;
using Android.Graphics;
using Android.Content.PM;
using Android.App;

namespace com.mivalin.android.core.sdk
{
  public abstract class BaseView<TViewModel> : MvxActivity, LanguageChangeDelegate, IBaseView<TViewModel> where TViewModel : BaseViewModel
  {
    protected ITopNavBarView topNavBarView;
    protected SafeClickImposer safeClickImposer;
    protected bool isPermissionDialogShows = false;
    /// <summary>
    /// Guards LoadView so it runs on the first OnStart only, not each time the activity returns
    /// from the background.
    /// </summary>
    private bool didLoadView { get; set; }
    /// <summary>
    /// Set when state is saved, and cleared by the next OnResume.
    /// </summary>
    private bool wasInBackground = false;
    public new TViewModel ViewModel
    {
      get { return (TViewModel)base.ViewModel; }
      set { base.ViewModel = value; }
    }
    protected bool backPressed { get; set; }
    /// <summary>
    /// Sealed so subclasses cannot skip creating the shared nav bar and click imposer. OnCreate
    /// repeats the same null checks, so both exist whichever of the two callbacks runs first.
    /// </summary>
    protected sealed override void OnViewModelSet()
    {
      base.OnViewModelSet();
      if (topNavBarView == null)
        topNavBarView = SmartResolver.GetInstance<ITopNavBarView>();
      if (safeClickImposer == null)
        safeClickImposer = new SafeClickImposer();
    }
    protected override void OnCreate(Bundle bundle)
    {
      // THE FOLLOWING LINE, IF REMOVED, CAUSES AN ERROR WHEN LAUNCHING THE APPLICATION: Theme.AppCompat.Light.NoActionBar
      base.SetTheme(Resource.Style.StatusBarThemed);
      base.OnCreate(bundle);

      backPressed = false;
      this.Window.ClearFlags(WindowManagerFlags.Fullscreen);
      // Must set on create - in case we are restoring the activity and the AppBase is called for (by encryption) before onResume.
      SmartResolver.GetInstance<IScannerManager>()?.ShouldRead(true);

      ViewModel.OnViewCreate();
      // A non-null bundle means the activity is being recreated, so the attributes written in
      // OnSaveInstanceState are read back here.
      if (bundle != null)
      {
        ViewModel.ReadViewModelAttributes(new AndroidViewModelAttributesMediator(bundle));
      }

      SmartResolver.GetInstance<ILanguageUtil>().setCallback(this);
      // IsVersionSdkAbove is inclusive, so this also runs on M itself; both the "he" and "iw"
      // codes select right-to-left.
      if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M))
      {
        Language language = LanguageUtils.GetLanguage();
        if (language.code.Equals("he") || language.code.Equals("iw"))
        {
          this.Window.DecorView.LayoutDirection = LayoutDirection.Rtl;
        }
        else
        {
          this.Window.DecorView.LayoutDirection = LayoutDirection.Ltr;
        }
      }

      if (topNavBarView == null)
        topNavBarView = SmartResolver.GetInstance<ITopNavBarView>();
      if (safeClickImposer == null)
        safeClickImposer = new SafeClickImposer();

      // Killing all the activities before this.
      Devices.ActivityStackManager.Instance.finishAllActivities();
      // Registered only after the earlier activities are finished, which leaves this one as the
      // tracked activity.
      Devices.ActivityStackManager.Instance.addActivity(this);
    }
    protected override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
      AndroidSerializableObjectWrapper encodedWrappedData = new AndroidSerializableObjectWrapper();
      outState.PutParcelable("mivalin", encodedWrappedData);
      // The same mediator type reads these values back in OnCreate when the bundle is restored.
      ViewModel.WriteViewModelAttributes(new AndroidViewModelAttributesMediator(outState));
      wasInBackground = true;
    }
    protected override void OnRestoreInstanceState(Bundle savedInstanceState)
    {
      base.OnRestoreInstanceState(savedInstanceState);
    }
    protected override void OnStart()
    {
      base.OnStart();

      ViewModel.OnViewStart();
      // LoadView sets didLoadView itself, so an override that skips the base call makes LoadView
      // run again on every start.
      if (!didLoadView)
        LoadView();
    }
    protected virtual void LoadView()
    {
      didLoadView = true;
      refreshPermissions();
    }
    protected override void OnStop()
    {
      base.OnStop();

      ViewModel.OnViewStop();
    }

    protected override void OnDestroy()
    {
      // The imposer, nav bar and bindings are released before the view model is told and before
      // the base teardown runs.
      safeClickImposer.Dispose();
      safeClickImposer = null;
      topNavBarView = null;
      this.ClearAllBindings();

      ViewModel.OnViewDestroy();
      base.OnDestroy();
    }

    protected virtual void setNavBar()
    {
      topNavBarView.InitilizeViews(this.Window.DecorView);
    }

    protected void overrideFonts(bool bold = false, View view = null)
    {
      // With no view given, the default is the root of the layout set by SetContentView, which is
      // the first child of the content frame; the cast throws if that root is not a ViewGroup.
      view ??= (ViewGroup)((ViewGroup)FindViewById(Android.Resource.Id.Content)).GetChildAt(0);
      FontsManager.Instance.overrideFont(view, bold);
    }

    public bool isForeground(string PackageName)
    {
      return SmartResolver.GetInstance<IAppForeground>().IsAppForeground(PackageName);
    }

    public int convertDpToPixel(float dp)
    {
      return DpiToPixelConverter.Convert(dp);
    }

    protected void RemoveTotals()
    {
      topNavBarView?.removeTotals();
    }

    protected override void OnResume()
    {
      base.OnResume();

      ViewModel.OnViewResume();

      var chargerListener = SmartResolver.GetInstance<IChargerListener>();
      // The handler is added on every resume, and OnPause assigns null to OnEntered, so handlers
      // do not pile up across resumes.
      chargerListener.OnEntered += ViewModel.ReturnToSplash;

      // After a trip to the background, the charging state is checked directly and the event is
      // raised by hand. This relies on the handler above being attached first.
      if (wasInBackground)
      {
        wasInBackground = false;
        var charger = SmartResolver.GetInstance<IChargerListener>();
        if (charger.IsCharging())
        {
          charger.invokeOnEntered();
        }
      }
    }

    protected override void OnPause()
    {
      HUD.Instance.Hide();
      base.OnPause();

      ViewModel.OnViewPause();

      // Assigning null clears every handler on OnEntered, including any that this class did not
      // add.
      SmartResolver.GetInstance<IChargerListener>().OnEntered = null;
    }

    protected void CloseKeyboardOnDonePressed(object sender, TextView.EditorActionEventArgs e)
    {
      if (e.ActionId == ImeAction.Done)
      {
        CloseKeyboard();
      }
    }

    protected void CloseKeyboard()
    {
      GetSystemService(InputMethodService);
      InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
      View view = this.CurrentFocus;
      if (view == null)
      {
        view = new View(this);
      }
      imm.HideSoftInputFromWindow(view.WindowToken, 0);
      imm.ShowSoftInputFromInputMethod(view.WindowToken, 0);
      view.ClearFocus();
    }
    private void refreshPermissions()
    {
      var permissionHandler = SmartResolver.GetInstance<IPermissionHandler>();
      // onAllPermissionRequested is passed as the callback; nothing is asked when no handler is
      // registered.
      permissionHandler?.askForPermissions(onAllPermissionRequested);
    }

    protected override void AttachBaseContext(Context @base)
    {
      // The language util builds a context for the chosen locale, and that context is attached in
      // place of the one Android passes in.
      var context = (SmartResolver.GetInstance<ILanguageUtil>() as IAndroidLanguageUtil).onCreateBaseContext(@base);
      if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.N))
      {
        SmartLogger.info(GetType().Name, "Context locale changed from: " + @base.Resources.Configuration.Locales + "to: " + context.Resources.Configuration.Locales);
      }
      base.AttachBaseContext(context);
    }

    public void onLanguageChange(bool languageDirectionChanged)
    {
      // Layout direction is set only in OnCreate, so a direction change reloads the screen to run
      // it again. Otherwise the view tree is retranslated and then the subclass hook runs.
      if (languageDirectionChanged)
      {
        Reload();
        return;
      }
      translateTextWidgets((ViewGroup)this.Window.DecorView);
      translateTextWidgets();
    }

    protected virtual void Reload()
    {
      // Navigates again to this screen's view model type with no parameters.
      SmartNavigator.Instance.Navigate<TViewModel>(null);
    }

    private void translateTextWidgets(ViewGroup root)
    {
      for (int i = 0; i < root.ChildCount; i++)
      {
        View child = root.GetChildAt(i);
        // A ViewGroup is only descended into, so a container that implements
        // LanguageChangeDelegate or ITextWidget is not notified itself.
        if (child is ViewGroup)
        {
          translateTextWidgets(child as ViewGroup);
          continue;
        }
        // This is checked before ITextWidget, so a view that implements both gets only the
        // delegate call.
        if (child is LanguageChangeDelegate)
        {
          (child as LanguageChangeDelegate).onLanguageChange(false);
          continue;
        }
        if (child is ITextWidget)
        {
          (child as ITextWidget).onLanguageChange();
        }
      }
    }

    /// <summary>
    /// Hook that runs after the tree walk, for text the walk does not reach; empty by default.
    /// </summary>
    protected virtual void translateTextWidgets()
    {
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
      [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
    {
      // Only a single granted permission counts as Ok. For example, results [Granted, Granted] and
      // an empty array both give Canceled.
      Android.App.Result result = grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted ? Android.App.Result.Ok : Android.App.Result.Canceled;

      var permissionHandler = SmartResolver.GetInstance<IPermissionHandler>();
      // A missing handler counts as not consumed, so the base method still runs.
      bool isResultConsumed = permissionHandler?.onPermissionResult(requestCode, result) ?? false;
      if (isResultConsumed) //call base if handler doesn't consume expected result
        return;

      base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }
    protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
    {
      base.OnActivityResult(requestCode, resultCode, data);

      var permissionsModule = SmartResolver.GetInstance<IPermissionHandler>();
      // Also receives the result of the locale settings screen that MenuableActivity starts with
      // request code 0; the handler's return value is ignored here.
      permissionsModule?.onPermissionResult(requestCode, resultCode);
    }
    /// <summary>
    /// Callback given to the permission handler in refreshPermissions; empty by default.
    /// </summary>
    protected virtual void onAllPermissionRequested()
    {
    }
  }
}
