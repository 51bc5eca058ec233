/*
 * Runs the given actions in order on an AsyncTask background thread and returns true once all of
 * them complete.
 */
using Android.OS;
using Shared;
using System;

namespace com.mivalin.android.core.sdk
{
    public class AsyncAction : AsyncTask<Action, Java.Lang.Void, bool>
    {
        protected override bool RunInBackground(params Action[] @params)
        {
            try
            {
                foreach (var action in @params)
                {
                    action?.Invoke();
                }
                return true;
            }
            catch (Exception e)
            {
                // The first exception stops the remaining actions, and only its message is logged
                // before returning false.
                SmartLogger.error(GetType(), e.Message);
                return false;
            }
        }
    }
}
