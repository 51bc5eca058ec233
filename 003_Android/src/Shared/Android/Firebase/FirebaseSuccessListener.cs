/*
 * Wraps a delegate in a Java object so that a result handed to OnSuccess is passed unchanged to
 * that delegate.
 */
using System;
using Android.Content;
using Android.OS;
using Java.Lang;
using Object = Java.Lang.Object;

namespace com.mivalin.android.core.sdk
{
    public class FirebaseSuccessListener : Object
    {
        readonly Action<Object> success;

        public FirebaseSuccessListener(Action<Object> success)
        {
            this.success = success;
        }

        public void OnSuccess(Object result)
        {
            this.success.Invoke(result);
        }
    }
}
