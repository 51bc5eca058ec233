/*
 * Navigates back from the scan-cart view; the completion callback is optional and defaults to
 * null.
 */
using System;

namespace com.mivalin.android.core
{
    public interface IScanCartViewNavigator
    {
        void NavigateBack(Action onNavigationComplete = null);
    }
}
