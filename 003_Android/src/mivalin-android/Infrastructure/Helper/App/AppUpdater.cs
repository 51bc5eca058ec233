/*
 * Opens the localized "storeUrl" address with whatever app handles ACTION_VIEW, starting it from
 * the application context.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Shared;

namespace com.mivalin.android.core.sdk
{
    public class AppUpdater : IAppUpdater
    {
        public void Update()
        {
            var browserIntent = new Intent(Intent.ActionView);
            // NewTask is required when starting an activity from a non-activity context such as
            // Application.Context.
            browserIntent.SetFlags(ActivityFlags.NewTask);
            var storeUrl = LanguageUtils.LocalizedString("storeUrl");
            browserIntent.SetData(Android.Net.Uri.Parse(storeUrl));
            Application.Context.StartActivity(browserIntent);
        }
    }
}
