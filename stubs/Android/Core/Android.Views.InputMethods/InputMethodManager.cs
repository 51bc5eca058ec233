// Stand-in for the Android platform: the soft keyboard manager (keeps whether the keyboard is shown).
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    [Flags]
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeMaskAction = 255, ImeNull = 0 }

    public sealed class InputMethodManager : Java.Lang.Object
    {
        public static readonly InputMethodManager Instance = new InputMethodManager();

        /// <summary>True while the soft keyboard is shown; the view it is shown for.</summary>
        public bool IsKeyboardShown { get; private set; }
        public View KeyboardTarget { get; private set; }
        public bool IsAcceptingText => IsKeyboardShown;

        /// <summary>
        /// Always shows and returns true for any view; Android shows only for the focused view that
        /// accepts text.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsKeyboardShown = true;
            KeyboardTarget = view;
            return true;
        }

        public void ShowSoftInputFromInputMethod(IBinder token, ShowFlags flags) { IsKeyboardShown = true; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var was = IsKeyboardShown;
            IsKeyboardShown = false;
            KeyboardTarget = null;
            return was;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { IsKeyboardShown = !IsKeyboardShown; }
    }
}
