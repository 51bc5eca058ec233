/*
 * Runs a scheduled job that, only between 02:30 and 03:31 device time, refreshes the mobile
 * configuration and checks whether it asks for an app update. If it does and gives an APK path,
 * the path goes to the update executor, and the job is finished with the executor's success
 * result. Otherwise, the job is finished with false.
 */
using System;
using Android.App;
using Android.App.Job;
using Shared;

namespace com.mivalin.android.core
{
    [Service(Permission = Android.Manifest.Permission.BindJobService)]
    public class AppUpdateJobService : JobService
    {
        JobParameters @params;

        public override bool OnStartJob(JobParameters @params)
        {
            this.@params = @params;
            var now = DateTime.Now.TimeOfDay;
            var start = new TimeSpan(2, 30, 0);
            var end = new TimeSpan(3, 31, 0);
            // TimeSpan.Compare returns -1 or 1 outside the window: 02:29 is before start, so the
            // job ends at once with false. 03:31 itself compares as 0 and still runs.
            if (TimeSpan.Compare(now, start) == -1 || TimeSpan.Compare(now, end) == 1)
            {
                return false;
            }
            shouldUpdate((shouldUpdate, apkPath) => 
            {                
                if (!(shouldUpdate && apkPath != null))
                {
                    JobFinished(@params, false);
                    return;
                }
                var executor = SmartResolver.GetInstance<ICheckForUpdatesExecuter>();
                if (executor == null)
                {
                    JobFinished(@params, false);
                    return;
                }
                executor?.Initialize(apkPath, null, OnUpdateComplete);
                executor?.Execute();
            });
            // True tells the system the work continues asynchronously; JobFinished is called later
            // from the callbacks.
            return true;
        }

        void OnUpdateComplete(bool success)
        {
            JobFinished(@params, success);
        }

        public override bool OnStopJob(JobParameters @params)
        {
            // Returning true asks the system to reschedule the job if it is stopped early.
            return true;
        }

        private async void shouldUpdate(Action<bool, string> completion)
        {
            var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

            var actionHandler = SmartResolver.GetInstance<IMobileConfigurationActionHandler>();
            if (actionHandler == null)
            {
                completion?.Invoke(false, null);
                return;
            }

            actionHandler.initialize(false);
            await actionHandler.ExecuteAsync();

            // Read after the configuration refresh; a missing configuration yields false and null,
            // which finishes the job without an update.
            var shouldUpdate = applicationLifecycleManager?.GetAppConfiguration()?.hhdConfiguration?.shouldUpdateHhdAppVersion ?? false;
            var apkPath = applicationLifecycleManager?.GetAppConfiguration()?.hhdConfiguration?.apkInstallationPath ?? null;
            completion?.Invoke(shouldUpdate, apkPath);
        }
    }
}
