/*
 * Returns the top Activity.
 */
using Android.App;

namespace com.mivalin.android.core.sdk
{
	public interface ITopActivity
	{
		Activity getTopActivity();
	}
}
