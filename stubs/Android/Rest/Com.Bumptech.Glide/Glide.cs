// Stand-in for the Glide image library (Com.Bumptech.Glide): loads an image URL over HTTP in the background and sets it on the
// ImageView on the UI thread; the placeholder shows meanwhile and the error image when the load fails.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide.Request;
using Com.Bumptech.Glide.Request.Target;

namespace Com.Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager(context);
        public static RequestManager With(View view) => new RequestManager(view?.Context);
    }

    public class RequestManager : Java.Lang.Object
    {
        // The load under way for each view, so that a newer load or Clear cancels it.
        internal static readonly ConditionalWeakTable<View, CancellationTokenSource> Pending = new ConditionalWeakTable<View, CancellationTokenSource>();

        internal RequestManager(Context context) { Context = context; }

        public Context Context { get; }

        public RequestBuilder Load(string @string) => new RequestBuilder(this, @string);
        public RequestBuilder Load(Android.Net.Uri uri) => new RequestBuilder(this, uri?.ToString());

        public void Clear(View view)
        {
            if (view == null) return;
            lock (Pending) if (Pending.TryGetValue(view, out var cts)) { cts.Cancel(); Pending.Remove(view); }
            (view as ImageView)?.SetImageDrawable(null);
        }
    }

    public class RequestBuilder : BaseRequestOptions
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly RequestManager manager;
        readonly string url;

        internal RequestBuilder(RequestManager manager, string url) { this.manager = manager; this.url = url; }

        public RequestBuilder Apply(BaseRequestOptions options)
        {
            if (options != null) CopyFrom(options);
            return this;
        }

        public ViewTarget Into(ImageView view)
        {
            if (view == null) throw new ArgumentException("view must not be null");
            var cts = new CancellationTokenSource();
            lock (RequestManager.Pending)
            {
                if (RequestManager.Pending.TryGetValue(view, out var old)) { old.Cancel(); RequestManager.Pending.Remove(view); }
                RequestManager.Pending.Add(view, cts);
            }
            // With no placeholder set, the previous image stays while loading, whereas Glide
            // clears the view to a null placeholder.
            if (PlaceholderId != 0) view.SetImageResource(PlaceholderId);
            var looper = Looper.MainLooper;
            Task.Run(async () =>
            {
                Bitmap bitmap = null;
                try
                {
                    if (!string.IsNullOrEmpty(url))
                    {
                        var bytes = await http.GetByteArrayAsync(url, cts.Token).ConfigureAwait(false);
                        // Every load fetches and decodes the full image again: this stub has no
                        // memory or disk cache, does not downsample to the view's size and never
                        // applies FitCenter, all of which Glide does.
                        bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception) when (!cts.IsCancellationRequested) { }
                catch (OperationCanceledException) { }
                if (cts.IsCancellationRequested) return;
                looper.Post(() =>
                {
                    if (cts.IsCancellationRequested) return;
                    lock (RequestManager.Pending) RequestManager.Pending.Remove(view);
                    if (bitmap != null) view.SetImageBitmap(bitmap);
                    else if (ErrorId != 0) view.SetImageResource(ErrorId);
                }, 0);
            });
            return new ViewTarget(view);
        }
    }
}

namespace Com.Bumptech.Glide.Request
{
    public class BaseRequestOptions : Java.Lang.Object
    {
        internal int PlaceholderId { get; private set; }
        internal int ErrorId { get; private set; }
        internal bool IsFitCenter { get; private set; }

        public BaseRequestOptions Placeholder(int resourceId) { PlaceholderId = resourceId; return this; }
        public BaseRequestOptions Error(int resourceId) { ErrorId = resourceId; return this; }
        public BaseRequestOptions FitCenter() { IsFitCenter = true; return this; }

        internal void CopyFrom(BaseRequestOptions o)
        {
            if (o.PlaceholderId != 0) PlaceholderId = o.PlaceholderId;
            if (o.ErrorId != 0) ErrorId = o.ErrorId;
            IsFitCenter |= o.IsFitCenter;
        }
    }

    public class RequestOptions : BaseRequestOptions
    {
        public RequestOptions() { }
    }
}

namespace Com.Bumptech.Glide.Request.Target
{
    public abstract class BaseTarget : Java.Lang.Object { }

    public class ViewTarget : BaseTarget
    {
        public ViewTarget(View view) { View = view; }
        public View View { get; }
    }
}
