// Stands in for the device's installer of app updates (Shared.ICheckForUpdatesExecuter): shows the APK it was
// asked to install, installs nothing, and reports the installation done.
using System;
using Shared;

namespace com.mivalin.devices.standin
{
    public class CheckForUpdatesExecuterStandIn : ICheckForUpdatesExecuter
    {
        private string apkPath;
        private Action<bool> callback;

        public void Initialize(string updateUrl, Action<int, bool, string, string> updateCheckCompletedAction, Action<bool> callback = null)
        {
            apkPath = updateUrl;
            this.callback = callback;
        }

        public void Execute()
        {
            HostDevices.Show("install requested: " + apkPath + "; not carried out");
            callback?.Invoke(true);
        }
    }
}
