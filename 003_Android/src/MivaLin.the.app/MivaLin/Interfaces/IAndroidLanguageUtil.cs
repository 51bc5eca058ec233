/*
 * Maps a given Context to the Context returned for use as the base context.
 */
using Android.Content;

namespace com.mivalin.android.core.sdk
{
	public interface IAndroidLanguageUtil
	{
		Context onCreateBaseContext(Context context);
	}
}
