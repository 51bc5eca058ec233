/*
 * Base MvvmCross Android application. Once the framework has created the app, it runs the early
 * setup, registers a ChargerListener and schedules the periodic update job. Subclasses only supply
 * the early setup, through CreateEarlySetup.
 */
using Android.App.Job;
using Android.Content;
using Android.Runtime;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Shared;
using System;

namespace com.mivalin.android.core
{
    public abstract class CoreApplication<TSetup, TApp> : MvxAndroidApplication<TSetup, TApp>
        where TSetup : MvxAndroidSetup<TApp>, new()
        where TApp : class, IMvxApplication, new()
    {
        public CoreApplication():base()
        {
        }

        public CoreApplication(IntPtr javaReference, JniHandleOwnership transfer):base(javaReference, transfer)
        {
        }

        /// <summary>
        /// This is a fixed job id, and scheduling again with the same id replaces the earlier job,
        /// so repeated app starts keep a single periodic job.
        /// </summary>
        const int AppUpdateJobId = 1;

        protected abstract AndroidBaseEarlySetup CreateEarlySetup();

        public override void OnCreate()
        {
            base.OnCreate();
            SmartLogger.info(GetType(), "AppLifecycle - Application Created!");

            // CreateEarlySetup is called twice, so Initialize and InitializeEssentials run on two
            // separate instances and cannot share state kept on the instance.
            CreateEarlySetup().Initialize();
            CreateEarlySetup().InitializeEssentials();

            new ChargerListener().Register();
            scheduleAppUpdateJob();
        }

        // The nightly self-update: the system runs AppUpdateJobService every hour, so that one run falls in the
        // hour (2:30 to 3:31) in which the job looks for an update.
        private void scheduleAppUpdateJob()
        {
            var jobInfo = new JobInfo.Builder(AppUpdateJobId, new ComponentName(this, Java.Lang.Class.FromType(typeof(AppUpdateJobService))))
                .SetPeriodic(60 * 60 * 1000)
                .SetRequiredNetworkType(NetworkType.Any)
                .Build();
            ((JobScheduler)GetSystemService(JobSchedulerService)).Schedule(jobInfo);
        }
    }
}
