/*
 * Detects the soft keyboard by comparing the decor view's root height with the visible display
 * frame on every global layout pass. It then runs the action registered for OnShow or OnHide. The
 * constructor registers the observer on the view tree, and Remove unregisters it and drops all
 * actions. Actions fire on each layout pass, not only when the state changes.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class OnKeyboardChangedObserver : Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        View rootView;
        private Dictionary<Keyboard, Action> observers = new Dictionary<Keyboard, Action>();

        public OnKeyboardChangedObserver(Activity activity)
        {
            rootView = activity.Window.DecorView;
            rootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public void AddObserver(Keyboard keyboard, Action action)
        {
            // Dictionary.Add throws if the state already has an action, so each state holds one
            // action. Call RemoveObersvers first to replace it.
            observers.Add(keyboard, action);
        }
        public void RemoveObersvers()
        {
            observers.Clear();
        }
        public void Remove()
        {
            rootView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            RemoveObersvers();
        }
        public void OnGlobalLayout()
        {
            var rectangle = new Rect();
            rootView.GetWindowVisibleDisplayFrame(rectangle);
            // Example: root height 1920 with visible bottom 1100 leaves a gap of 820, which is
            // over 150, so the keyboard counts as shown. A bottom of 1920 leaves 0 and counts as
            // hidden.
            if (rootView.RootView.Height - rectangle.Bottom > 150)
                keyboardShow();
            else keyboardHide();

        }
        private void keyboardShow()
        {
            handleAction(Keyboard.OnShow);
        }
        private void keyboardHide()
        {
            handleAction(Keyboard.OnHide);
        }
        private void handleAction(Keyboard keyboard)
        {
            // A state with no registered action is ignored.
            if (observers.ContainsKey(keyboard))
                observers[keyboard]?.Invoke();
        }
    }

}
