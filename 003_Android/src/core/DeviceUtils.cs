/*
 * Reads device identity from the lifecycle managers, preferring the Device record and falling back
 * to the legacy AppUser. Customer ID checks the device first, then the current shopper, then the
 * app user's member.
 */
using Shared.MivaLin.Interfaces;
using System.Text.RegularExpressions;

namespace Shared
{
    public static class DeviceUtils
    {
        #region Public
        /// <summary>
        /// Device.id is a plain long, so once a device exists its id is returned even when it is 0.
        /// </summary>
        public static long? getId()
        {
            return getDevice()?.id ?? getAppUser()?.id;
        }
        public static string getUuid()
        {
            return getDevice()?.uuid ?? getAppUser()?.uuid;
        }
        public static string getCustomerId()
        {
            return getDevice()?.customerId ?? getShopper()?.customerId ?? getAppUser()?.member?.customerId;
        }

        public static string getAppVersion()
        {
            IVersionProvider versionProvider = SmartResolver.GetInstance<IVersionProvider>();
            // Everything except digits and dots is stripped, so "3.14.2-beta" becomes "3.14.2".
            return Regex.Replace(versionProvider.provideShort(), "[^0-9.]", "");
        }
        public static bool hasDevice()
        {
            return getDevice() != null || getAppUser() != null;
        }

        /// <summary>
        /// Both records are cleared, so hasDevice returns false afterwards.
        /// </summary>
        public static void clearDevice()
        {
            var applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
            applicationLifecycleManager.SetDevice(null);
            applicationLifecycleManager.SetAppUser(null);
        }
        #endregion

        #region Private Methods
        private static AppUser getAppUser()
        {
            return SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppUser();
        }

        private static Device getDevice()
        {
            return SmartResolver.GetInstance<IApplicationLifecycleManager>().GetDevice();
        }        
        
        private static Shopper getShopper()
        {
            return SmartResolver.GetInstance<ITransactionLifecycleManager>().GetShopper();
        }
        #endregion
    }
}
