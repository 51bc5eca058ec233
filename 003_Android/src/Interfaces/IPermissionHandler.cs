/*
 * Permission handling contract. askForPermissions calls its completion when done,
 * onPermissionResult takes a request code and an activity result and returns a Boolean, and
 * checkAllRequiredPermissionGranted reports a Boolean. PermissionCheck is a delegate type that
 * returns a Boolean.
 */
using System;
using Android.App;

namespace com.mivalin.android.core.sdk
{
    public delegate Boolean PermissionCheck();

    public interface IPermissionHandler
    {
        void askForPermissions(Action completion);

        Boolean onPermissionResult(int requestCode, Result resultCode);

        public void checkAllRequiredPermissionGranted(System.Action<bool> completionHandler);
    }
}
