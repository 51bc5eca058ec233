/*
 * Passes a WebView's page-load start and finish on to a delegate, and lets that delegate decide
 * for each URL what happens to it. The URL can load in the WebView, open through an ACTION_VIEW
 * intent outside it, or be blocked. Both ShouldOverrideUrlLoading overloads lead into
 * shouldOverrideUrl, so the request-based callback and the string-based callback apply the same
 * rule.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;

using Shared;

namespace com.mivalin.android.core.sdk
{
    public class SmartWebViewClient : WebViewClient
    {
        private IWebBrowserDelegate webBrowserDelegate;
        public SmartWebViewClient(IWebBrowserDelegate webBrowserDelegate)
        {
            this.webBrowserDelegate = webBrowserDelegate;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // The delegate hears about the start before the base handler runs, while
            // OnPageFinished calls the base first and tells the delegate last.
            webBrowserDelegate.OnLoadingStarted();
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            webBrowserDelegate.OnLoadingFinished();
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // The request's Uri is turned into a string so it follows the same decision path as
            // the string overload.
            return shouldOverrideUrl(view, request.Url.ToString());
        }

        // DEPRECATED
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return shouldOverrideUrl(view, url);
        }

        /// <summary>
        /// Returning true means the WebView does not load the URL itself. A disallowed URL returns
        /// true and is blocked. An allowed URL sent outside starts an intent and returns true. An
        /// allowed URL otherwise returns false, so the WebView loads it.
        /// </summary>
        private bool shouldOverrideUrl(WebView view, string url)
        {
            if (webBrowserDelegate.CanNavigateToUrl(url))
            {
                if (webBrowserDelegate.NavigateForwardUsingExternalBrowser(url))
                {
                    // An ACTION_VIEW intent lets the system pick an app for the URL; it is started
                    // from the WebView's own context.
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    view.Context.StartActivity(intent);
                    return true;
                }

                return false;
            }
            return true;
        }
    }
}
