using System;

namespace Shared.MivaLin.Contracts.Model
{
    [Obsolete("AppUserContract is deprecated, please use DeviceContract / ShopperContract instead. [3.13.0]")]
    public class AppUserContract
    {
        /// <summary>
        /// back end user id
        /// </summary>
        public long id { get; set; }

        /// <summary>
        /// User name
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Address for shipping the order
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// Shopper email
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// Shopper phone number
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// Unique id of the user within super. Also knows as the customerAlias
        /// </summary>
        public string uuid { get; set; }

        /// <summary>
        /// Barcode within the app. EAN13 barcode with embedded code that links into the customer Alias 
        /// (this superuuid is limited to 7 charaction)
        /// </summary>
        public string customerBarcode { get; set; }

        /// <summary>
        /// The version of the Hand Held Device
        /// </summary>
        public string appVersion { get; set; }

        /// <summary>
        /// Trust level field 
        /// </summary>
        public int trustLevel { get; set; }

        /// <summary>
        /// The shopper member details associated to the store, populated only with shopper login
        /// </summary>
        public MemberContract member { get; set; }

        /// <summary>
        /// Access token generated for the super admin, to be used in all the other requests
        /// </summary>
        public string token { get; set; }
    }

    public class MemberContract
    {
        public long id { get; set; }

        /// <summary>
        /// Customer id associated with uuid
        /// </summary>
        public string customer { get; set; }

        /// <summary>
        /// Approved EULA text
        /// </summary>
        public string approvedEula { get; set; }

        /// <summary>
        /// extenders
        /// </summary>
        public System.Collections.Generic.List<ShopperDataExtender> dataExtenders { get; set; }
    }
}
