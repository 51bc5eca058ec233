/*
 * Shows a web page from the view model's URL in a WebView, with JavaScript on and the page fitted
 * to the screen width. Page navigation goes through a client built on a resolved delegate, and the
 * delegate is set up with the same URL before loading. The top bar keeps only the back control.
 * The system back button first steps back through web history, and leaves the screen only when no
 * history remains.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;

namespace com.mivalin.android.core.Views
{
	[Activity(Label = "WebBrowserView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class WebBrowserView : BaseView<WebBrowserViewModel>
	{
		private WebView webView;

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

            // The layout is set here, before setNavBar, because setNavBar looks up views from this
            // layout.
            SetContentView(Resource.Layout.view_web_browser);
            setNavBar();

            webView = FindViewById<WebView>(Resource.Id.webview);

            webView.Settings.JavaScriptEnabled = true;
            // Overview mode together with the wide viewport loads pages zoomed out to fit the
            // screen width.
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.UseWideViewPort = true;
            IWebBrowserDelegate webBrowserDelegate = SmartResolver.GetInstance<IWebBrowserDelegate>();
            // The delegate is set up with the URL before the client that uses it is attached and
            // the page loads.
            webBrowserDelegate.Initialize(ViewModel.url);
            webView.SetWebViewClient(new SmartWebViewClient(webBrowserDelegate));
            webView.LoadUrl(ViewModel.url);
        }

		protected override void setNavBar()
		{
			base.setNavBar();
            
			RelativeLayout backLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
            
            // The back control always leaves the screen and ignores web history, unlike the system
            // back button.
            safeClickImposer.Impose(backLayout, () =>
            {
                ViewModel.GoBack();
                Finish();
            });

			RemoveTotals();
			TextView titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            titleTextView.Visibility = Android.Views.ViewStates.Gone;

            View menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            View backSeparator = FindViewById<View>(Resource.Id.separatorBack);
            menuSeparator.Visibility = Android.Views.ViewStates.Gone;
            // The back separator's visibility comes from the top bar, while the menu separator is
            // always hidden.
            backSeparator.Visibility = topNavBarView.GetBackSeparatorViewStates();

            RelativeLayout menuLayout = FindViewById<RelativeLayout>(Resource.Id.menuLayout);
            menuLayout.Visibility = Android.Views.ViewStates.Gone;
		}

        public override void OnBackPressed()
        {
            // Going back in the web page takes priority; the activity is left only once, when no
            // history remains.
            if (webView.CanGoBack())
            {
                webView.GoBack();
            }
            else if (!base.backPressed)
            {
                base.backPressed = true;
                ViewModel.GoBack();
                Finish();
            }
        }
	}
}
