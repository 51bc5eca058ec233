/*
 * Reads shopper data from the transaction lifecycle manager. When there is no shopper, most
 * getters fall back to the legacy AppUser. Customer ID falls back to DeviceUtils instead.
 */
using Shared.MivaLin.Interfaces;
using System.Collections.Generic;

namespace Shared
{
    public static class ShopperUtils
    {

        public static long? getShopperId()
        {
            return getShopper()?.id ?? getAppUser()?.id;
        }

        public static string getShopperName()
        {
            return getShopper()?.name ?? getAppUser()?.name;
        }
        
        /// <summary>
        /// Uses the shopper's trustLevelScore, else the app user's integer trustLevel as a double,
        /// else 0.
        /// </summary>
        public static double getTrustScore()
        {
            return getShopper()?.trustLevelScore ?? getAppUser()?.trustLevel ?? 0;
        }

        public static List<ShopperDataExtender> getDataExtenders()
        {
            return getShopper()?.dataExtenders ?? getAppUser()?.member?.dataExtenders;
        }

        public static string getCustomerId()
        {
            return getShopper()?.customerId ?? DeviceUtils.getCustomerId();
        }

        /// <summary>
        /// Only the shopper is cleared, so a remaining AppUser keeps this true.
        /// </summary>
        public static bool hasShopper()
        {
            return getShopper() != null || getAppUser() != null;
        }

        public static bool hasPaidTransaction()
        {
            Shopper shopper = getShopper();
            return shopper != null && shopper.hasPaidTransaction;
        }

        public static void clearShopper()
        {
            ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            transactionLifecycleManager?.SetShopper(null);
        }

        /// <summary>
        /// Gives NewUser when there is no shopper, when its label is null, or when it is
        /// ClientUnknown. Otherwise it returns the shopper's own label.
        /// </summary>
        public static TrustLabel? getTrustLabel()
        {
            Shopper shopper = getShopper();
            if (shopper == null || shopper.trustLabel == null || shopper.trustLabel == TrustLabel.ClientUnknown)
            {
                return TrustLabel.NewUser;
            }
            
            return getShopper()?.trustLabel;
        }
        
        #region Private Methods
        private static AppUser getAppUser()
        {
            return SmartResolver.GetInstance<IApplicationLifecycleManager>().GetAppUser();
        }

        private static Shopper getShopper()
        {
            ITransactionLifecycleManager transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
            return transactionLifecycleManager.GetShopper();
        }

        #endregion
    }
}
