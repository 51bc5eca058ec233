/*
 * Reports whether a process whose name contains the given package text is in the foreground,
 * reaching the ActivityManager through the top activity resolved from SmartResolver. When
 * VersionCheck reports the SDK above M it scans running app processes; otherwise it reads the top
 * activity of the most recent task.
 */
using System;
using Android.App;
using Android.Content;
using com.mivalin.android.core.sdk;
using MvvmCross.Platforms.Android.Views;
using Shared;

namespace com.mivalin.android.core
{
    public class AppForeground : IAppForeground
    {
        public bool IsAppForeground(string package = "mivalin")
        {
            var activity = (MvxActivity)SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            // With no top activity there is no context to query, so the app counts as not in the
            // foreground.
            if (activity == null)
                return false;
            var am = (ActivityManager)activity.GetSystemService(Context.ActivityService);
            ComponentName componentInfo;
            if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.M))
            {
                var processes = am.RunningAppProcesses;
                if (processes != null)
                {
                    foreach (var p in processes)
                    {
                        // Matching is by substring, so any process name containing "mivalin"
                        // matches, not only an exact package.
                        if (p.Importance == Importance.Foreground && p.ProcessName != null && p.ProcessName.Contains(package))
                            return true;
                    }
                }
                return false;
            }
            else
            {
                try
                {
                    var tasks = am.GetRunningTasks(1);

                    componentInfo = tasks[0].TopActivity;
                }
                catch
                {
                    // Any failure reading the task list, including an empty list at index 0, is
                    // reported as being in the foreground.
                    return true;
                }
            }

            if (componentInfo != null && componentInfo.PackageName.Contains(package))
            {
                return true;
            }


            return false;
        }

    }
}
