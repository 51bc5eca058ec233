// Stand-in for the Android platform: Android.Webkit. A WebView keeps the URL it shows and its history and tells its client
// of each page load (started, finished) on the UI thread; a link the user follows is offered to the client first. An http(s)
// page is fetched for its title (Title), an asset (file:///android_asset/NAME) read from Assets/ beside the app's Resources/;
// pages are not rendered.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
        bool IsForMainFrame { get; }
        bool HasGesture { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings() { }

        public bool JavaScriptEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public RenderPriority Priority { get; private set; } = RenderPriority.Normal;
        public void SetRenderPriority(RenderPriority priority) { Priority = priority; }

        public sealed class RenderPriority : Java.Lang.Object
        {
            readonly string name;
            RenderPriority(string name) { this.name = name; }
            public static RenderPriority Normal { get; } = new RenderPriority("NORMAL");
            public static RenderPriority High { get; } = new RenderPriority("HIGH");
            public override string ToString() => name;
        }
    }

    public class WebView : ViewGroup
    {
        readonly List<string> history = new List<string>();
        int index = -1;
        WebViewClient client = new WebViewClient();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => index >= 0 ? history[index] : null;
        // The <title> of the http(s) page or asset loaded last (null for other pages, or when it could not be read).
        public string Title { get; private set; }
        // HTML handed over with LoadData/LoadDataWithBaseURL.
        public string Data { get; private set; }

        public void SetWebViewClient(WebViewClient client) { this.client = client ?? new WebViewClient(); }
        public WebViewClient WebViewClient => client;

        public void LoadUrl(string url)
        {
            if (url == null) return;
            history.RemoveRange(index + 1, history.Count - index - 1);
            history.Add(url);
            index = history.Count - 1;
            Data = null;
            Load(url);
        }

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);

        public void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            LoadUrl(baseUrl ?? "about:blank");
            Data = data;
        }

        void Load(string url)
        {
            Title = null;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                try
                {
                    // fetched before the client hears the page finished, as a page is shown once loaded
                    using (var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(3) })
                    {
                        TitleOf(System.Threading.Tasks.Task.Run(() => http.GetStringAsync(url)).Result);
                    }
                }
                catch (Exception) { }   // not reachable: the page stays without title
            else if (url.StartsWith("file:///android_asset/"))
            {
                var file = System.IO.Path.Combine(Android.Content.Res.AppResources.Directory, "..", "Assets", url.Substring("file:///android_asset/".Length));
                if (System.IO.File.Exists(file)) TitleOf(System.IO.File.ReadAllText(file));   // a missing asset stays without title
            }
            Loaded(url);
        }

        void TitleOf(string page)
        {
            var title = System.Text.RegularExpressions.Regex.Match(page, "<title>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (title.Success) Title = title.Groups[1].Value.Trim();
        }

        void Loaded(string url)
        {
            Looper.MainLooper.Post(() =>
            {
                client.OnPageStarted(this, url, null);
                client.OnPageFinished(this, url);
            }, 0);
        }

        public bool CanGoBack() => index > 0;
        public bool CanGoForward() => index < history.Count - 1;
        public void GoBack() { if (CanGoBack()) { index--; Load(history[index]); } }
        public void Reload() { if (Url != null) Load(Url); }

        // Stand-in hook for the host program: the user follows a link on the page.
        public void FollowLink(string url)
        {
            if (!client.ShouldOverrideUrlLoading(this, new Request(Android.Net.Uri.Parse(url)))) LoadUrl(url);
        }

        sealed class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(Android.Net.Uri url) { Url = url; }
            public Android.Net.Uri Url { get; }
            public string Method => "GET";
            public bool IsForMainFrame => true;
            public bool HasGesture => true;
            public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
        }
    }
}
