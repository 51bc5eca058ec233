/*
 * Handler callback whose HandleMessage returns false for every message, so the Handler processes
 * each message itself.
 */
using Android.OS;
using Java.Lang;
using Handler = Android.OS.Handler;

namespace com.mivalin.android.core.sdk
{
    public class HandlerCallback : Object, Handler.ICallback
    {
        public bool HandleMessage(Message? msg)
        {
            return false;
        }
    }
}
