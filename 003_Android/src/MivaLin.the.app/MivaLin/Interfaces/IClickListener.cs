/*
 * Receives view events tied to a position: clicks, long clicks, checked-state changes and a
 * separate safe click.
 */
using Android.Views;

namespace com.mivalin.android.core.sdk
{
	public interface IClickListener
	{
		void OnClick(View view, int position);
		void OnLongClick(View view, int position);
		void OnCheckedChange(View view, int position, bool isChecked);
        void onSafeClick(View view, int position);
    }
}
