using System.Collections.Generic;

namespace Shared {
    public class ExposedExceptionCaptures 
    {
        /// this class is a simple way to reduce our existing Exceptions as they're multiple existing ones.
        /// <summary>
        /// 50000 - 50099 VersionExceptions
        /// 50060 - 50069 cart Exceptions
        /// 50070 - 50079 admon_account_issues
        /// 50080 - 50089 misc_basket_calculation / backend failure
        /// 50090 - 50099 message
        /// 50100 - 50999 database errors for Android Exceptions
        /// </summary>
        private static Dictionary<int, string> _LocalExceptions = new Dictionary<int, string>() 
        { 
            //versions
            { 50000, "management.versionmanagement.VersionOutOfDateException"},

            //admin Account issues
            { 50070, "management.admin." + "AdminAccountDisabledException"},

            //misc
            { 50080, "integration.transaction." + "BasketCalculationDetectedBackendException" },

            // Message
            { 50090, "MessageException" },
            { 50091, "service.ServiceNotAcceptableException" },
        };

        public static bool hasLocalException(int key)
        {
            return _LocalExceptions.ContainsKey(key);
        }

        public static string getLocalExceptionFromKey(int key)
        {
            if (_LocalExceptions.ContainsKey(key))
            {
                return _LocalExceptions[key];
            }
            else return string.Empty;
        }
    }
}
