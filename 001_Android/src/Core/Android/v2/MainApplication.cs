/*
 * Application class that runs CoreApplication with this app's Setup and App types and supplies
 * AndroidEarlySetup as its early setup.
 */
using Android.App;
using Android.Runtime;
using Shared;
using System;

namespace com.mivalin.android.core
{
    [Application]
    public class MainApplication : CoreApplication<Setup, App>
    {
        public MainApplication() : base()
        {
        }

        /// <summary>
        /// The Android runtime uses this constructor to wrap an existing Java object.
        /// </summary>
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override AndroidBaseEarlySetup CreateEarlySetup()
        {
            return new AndroidEarlySetup();
        }
    }
}
