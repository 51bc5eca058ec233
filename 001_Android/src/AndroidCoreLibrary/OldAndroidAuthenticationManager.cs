namespace com.mivalin.android.core.sdk
{
    /// <summary>
    /// Authentication manager for Android before M, which has no AES key in the Android KeyStore:
    /// the tokens are kept in memory for the life of the process only.
    /// </summary>
    public class OldAndroidAuthenticationManager : Shared.IAuthenticationManager
    {
        private string adminAuth;
        private string shopperAuth;

        #region IAuthenticationManager implementation

        public void encryptAdminAuth(string auth)
        {
            adminAuth = auth;
        }

        public void encryptShopperAuth(string auth)
        {
            shopperAuth = auth;
        }

        public string getAdminAuth()
        {
            return adminAuth;
        }

        public string getShopperAuth()
        {
            return shopperAuth;
        }

        public void clear()
        {
            adminAuth = null;
            shopperAuth = null;
        }

        #endregion
    }
}
