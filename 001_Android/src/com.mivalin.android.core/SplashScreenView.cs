using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.admin;
using com.mivalin.android.core.sdk;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using Shared;
using static Android.Views.View;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using File = Java.IO.File;
using Fragment = Android.Support.V4.App.Fragment;
using Math = System.Math;
using Orientation = Android.Widget.Orientation;
using RelativeLayout = Android.Widget.RelativeLayout;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Activity for the native splash screen. Inherits from <see cref="BaseView{TViewModel}"/>.
    /// <para> - Logs in using <see cref="SplashScreenViewModel"/>. </para>
    /// <para> - Opens the app's admin settings when the splash image is tapped by a logged in admin, or tapped repeatedly in quick succession.</para>
    /// <para> - Exits the app when the user presses the back button twice. </para>
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@mipmap/icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreenView : BaseView<SplashScreenViewModel>, IOnTouchListener
    {
        /// <summary>
        /// Start in ms of the current tap series; 0 means no tap has been seen yet.
        /// </summary>
        private long startMillis;
        /// <summary>
        /// Measured from the first tap of a series, not from the previous tap.
        /// </summary>
        private const long doublePressInterval_ms = 1500;
                
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // With ?., a null instance is skipped instead of throwing.
            SmartResolver.GetInstance<ICrashlyticsInitializer>()?.initialize(this);
            SetContentView(Resource.Layout.view_splash_screen);
            SmartResolver.GetInstance<IDynamicLinkResolver>()?.parseDynamicLink(Intent);
            
            ImageView splashImage = (ImageView)FindViewById(Resource.Id.splashImageView);
            splashImage.SetBackgroundResource(Resource.Drawable.splash);
            splashImage.SetOnTouchListener(this);
            
            var versionTextView = FindViewById<TextView>(Resource.Id.appVersionTextView);
            versionTextView.Text = SmartResolver.GetInstance<IVersionProvider>().provideCombined();

            View view = LayoutInflater.Inflate(Resource.Layout.eula, null);
            
            Shared.LanguageUtils.SetLanguage(LanguageUtils.GetLanguage().code);
            
            overrideFonts(false);
        }
        
        protected override void LoadView()
        {
            base.LoadView();         
            SignIn();
        }

        private void SignIn()
        {
            ViewModel.signIn();
        }

        /// <summary>
        /// Eight taps after the one that opens a series give 0, so nine taps within 1500 ms of the
        /// first open settings. Further taps in that window go below 0 and do not reopen them.
        /// </summary>
        private int count = 8;

        public bool OnTouch(View v, MotionEvent e)
        {
            // Only Down counts, so a press and release is one tap; other actions return false.
            if (e.Action == MotionEventActions.Down)
            {
                // if admin is logged in - go to admin settings
                if (ViewModel.GetUserLifecycleManager().IsAdmin())
                {
                    ViewModel.GoSettings.Execute();
                    return true;
                }

                // else tap the splash screen repeatedly to go to the admin settings
                var tsNow = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;

                if (startMillis == 0 || (tsNow - startMillis) > doublePressInterval_ms)
                {
                    startMillis = tsNow;
                    count = 8;
                }
                else
                {
                    count--;
                }

                if (count == 0)
                {
                    ViewModel.GoSettings.Execute();
                    return true;
                }

                // Down is always consumed, so Android keeps sending this view the rest of the
                // gesture.
                return true;
            }

            return false;
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called; AppUnloader alone decides whether to exit.
            AppUnloader.Instance.DoublePressToExit(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
