/*
 * Handles back navigation from the scan cart screen. If the top nav bar shows a back button, it
 * runs the callback and then navigates through the localization helper. Otherwise it hands the top
 * activity and callback to the app unloader's double-press-to-exit handling.
 */
using System;
using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class ScanCartViewNavigator : IScanCartViewNavigator
    {
        public void NavigateBack(Action onNavigation = null)
        {
            // The nav bar resolved here decides the branch, so a bar that hides its back button
            // turns a back press into the exit path.
            if (SmartResolver.GetInstance<IScanCartTopNavBar>().showBackButton())
            {
                // The callback is optional and runs before navigation starts.
                if (onNavigation != null)
                {
                    onNavigation();
                }

                var localizationUtil = SmartResolver.GetInstance<ILocalizationUtil>();

                localizationUtil.NavigateWithActiveOrder();
            }
            else
            {
                var appUnloader = AppUnloader.Instance;
                var topActivity = SmartResolver.GetInstance<ITopActivity>();


                appUnloader.DoublePressToExit(topActivity.getTopActivity(), onNavigation);
            }
        }
    }
}
