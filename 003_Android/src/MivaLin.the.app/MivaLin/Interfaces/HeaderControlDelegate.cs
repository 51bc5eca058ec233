/*
 * Receives header menu presses, with an optional view state, and header title presses.
 */
using Android.Views;

namespace com.mivalin.android.core.sdk
{
	public interface HeaderControlDelegate
    {
        void OnHeaderMenuPressed(ViewStates? state = null);
        void OnHeaderTitlePressed();

    }
}
