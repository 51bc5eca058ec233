/*
 * Supplies an action-mode callback whose methods can all be overridden; by default it adds no menu
 * items, handles no clicks, and lets the action mode be created and prepared.
 */
using Android.Views;
using Java.Lang;

namespace com.mivalin.android.core.sdk
{
    public class SmartActionModeCallback : Object, ISmartActionModeCallback, ActionMode.ICallback
    {
        public virtual bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            return false;
        }

        public virtual bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            return true;
        }

        public virtual void OnDestroyActionMode(ActionMode mode) { }

        public virtual bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return true;
        }
    }
}
