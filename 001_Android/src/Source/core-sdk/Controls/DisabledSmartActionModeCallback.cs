using Android.Views;

namespace com.mivalin.android.core.sdk.Controls
{
	/// <summary>
	/// Action mode callback that never starts the action mode, so no cut/copy/paste menu shows.
	/// </summary>
	public class DisabledSmartActionModeCallback : SmartActionModeCallback, ActionMode.ICallback
	{
		public override bool OnCreateActionMode(ActionMode mode, IMenu menu)
		{
			return false;
		}

		public override bool OnPrepareActionMode(ActionMode mode, IMenu menu)
		{
			return false;
		}
	}
}
