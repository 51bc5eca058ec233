/*
 * A portrait-locked history activity that sets its navigation bar before applying fonts, loads the
 * view_historical_transactions layout, forwards a single back press to ViewModel.GoBack, and
 * forces a garbage collection on each pause.
 */
using System.Collections.Generic;
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Shared;
using com.mivalin.android.core.sdk;
using Android.Widget;

namespace com.mivalin.android.core
{
    [Activity(Label = "History", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HistoricalTransactionsView : MenuableActivity<HistoricalTransactionsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            setNavBar();
            overrideFonts(false);

            List<MenuComponent> menuItems = ViewModel.getMenuComponents();
        }

        public override void OnBackPressed()
        {
            // A press is ignored if one was already handled or if onInterceptBackNavigation
            // returns false; the base handler is never called.
            if (backPressed || !onInterceptBackNavigation())
            {
                return;
            }
            backPressed = true;
            ViewModel.GoBack();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Forces a full managed collection on every pause.
            GC.Collect();
        }

        protected override int getContentView()
        {
            return Resource.Layout.view_historical_transactions;
        }
    }
}
