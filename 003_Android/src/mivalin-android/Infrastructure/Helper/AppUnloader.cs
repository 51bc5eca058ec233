/*
 * Implements double-press-to-exit. Each press shows a localized "pressAgain" toast and records the
 * time. A second press within 1500 ms runs the optional callback and finishes every activity in
 * the task's affinity. One instance is shared so the last press time survives between calls.
 */
#region

using System;
using Android.App;
using Android.Widget;
using Shared;

#endregion

namespace com.mivalin.android.core.sdk
{
    public class AppUnloader
    {
        DateTime lastPressTime;
        const long doublePressInterval_ms = 1500;

        AppUnloader()
        {
        }

        static AppUnloader instance;

        public static AppUnloader Instance
        {
            get
            {
                if (instance == null)
                    instance = new AppUnloader();
                return instance;
            }
        }

        public void DoublePressToExit(Activity context, Action navigationCallback = null)
        {
            var thisPressTime = DateTime.Now;
            // lastPressTime starts as DateTime.MinValue, so the first press never falls inside the
            // interval. Example: presses at 0 ms and 1200 ms give 1200 <= 1500, which exits.
            if ((thisPressTime - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
            {
                navigationCallback?.Invoke();
                context.FinishAffinity();
            }
            // The toast and the timestamp update run in both branches.
            Toast.MakeText(context, LanguageUtils.LocalizedString("pressAgain"), ToastLength.Short).Show();
            lastPressTime = thisPressTime;
        }
    }
}
