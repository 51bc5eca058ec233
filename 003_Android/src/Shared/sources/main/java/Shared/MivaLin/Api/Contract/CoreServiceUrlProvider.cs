/*
 * Builds the absolute endpoint URLs the app calls on its backend, each returned as a plain string.
 * Every public getter except GetLocalCheckAliveFullUrl appends a fixed path to one of the
 * protected root builders. Each root builder appends a service prefix, such as /services/v4 or
 * /security, to the server address read from the application lifecycle manager on every call.
 * Nothing is cached, so a change to that address shows up on the next call to any getter.
 * GetLocalCheckAliveFullUrl builds on a caller-supplied base instead. No method sends requests or
 * escapes values; callers receive the finished string.
 */
using System;

namespace Shared
{
    /// <summary>
    /// Provides the urls of the core services
    /// </summary>
    public class CoreServiceUrlProvider : IServiceUrlProvider
    {
        /// <summary>
        /// Resolved once through SmartResolver in a field initializer when the provider is
        /// constructed. Every URL below reads the server address through this one instance, so
        /// swapping the registered lifecycle manager later does not affect an existing provider.
        /// </summary>
        private IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

        /// <summary>
        /// Root of all server-based URLs: whatever GetServerIp returns is used verbatim as the
        /// prefix, with no handling of slashes. For a server value S, GetFullServerV4ServicesURL
        /// gives S + "/services/v4". A value ending in '/' would produce a doubled slash in every
        /// endpoint.
        /// </summary>
        protected string GetServerURL()
        {
            return applicationLifecycleManager.GetServerIp();
        }

        #region GetServer Urls

        /// <summary>
        /// The unversioned, v2 and v3 roots are marked obsolete but are still called by several
        /// public getters below. These include the payment secure token, old sign-in, v1 order
        /// lookup and v2 admin auth URLs, so removing these roots breaks those getters.
        /// </summary>
        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerServicesURL()
        {
            return GetServerURL() + "/services";
        }

        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerV2ServicesURL()
        {
            return GetServerURL() + "/services/v2";
        }

        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerV3ServicesURL()
        {
            return GetServerURL() + "/services/v3";
        }

        protected string GetFullServerV4ServicesURL()
        {
            return GetServerURL() + "/services/v4";
        }

        protected string GetFullServerV5ServicesURL()
        {
            return GetServerURL() + "/services/v5";
        }

        /// <summary>
        /// Built on the v4 root rather than on the server address, so it yields S +
        /// "/services/v4/maintenance". The bag lookup, shopper token save and delete, and password
        /// change endpoints hang off this prefix.
        /// </summary>
        protected string GetFullServerV4MaintenanceURL()
        {
            return GetFullServerV4ServicesURL() + "/maintenance";
        }

        [Obsolete("Should use only authenticated V4 services -  Release 3.15")]
        protected string GetFullServerMaintenanceURL()
        {
            return GetFullServerServicesURL() + "/maintenance";
        }

        /// <summary>
        /// The security roots sit beside /services rather than under it, as S + "/security" and S +
        /// "/security/v4". GetSecurityLoginFullUrl uses the unversioned one and the private-keys
        /// endpoint uses the v4 one.
        /// </summary>
        protected string GetFullServerSecurityURL()
        {
            return GetServerURL() + "/security";
        }

        protected string GetFullServerV4SecurityURL()
        {
            return GetServerURL() + "/security/v4";
        }
        #endregion

        #region Mobile configuration
        /// <summary>
        /// This getter and the obsolete GetMobileConfigurationV4 share the v4 root but order the
        /// segments differently (/mobile/configuration versus /configuration/mobile). They
        /// therefore address different endpoints.
        /// </summary>
        public string GetMobileConfiguration()
        {
            return GetFullServerV4ServicesURL() + "/mobile/configuration";
        }

        [Obsolete("[3.16.0] New server should use GetMobileConfiguration")]
        public string GetMobileConfigurationV4()
        {
            return GetFullServerV4ServicesURL() + "/configuration/mobile";
        }

        [Obsolete("[3.11.0] New server should use GetMobileConfiguration")]
        public string GetMobileConfigurationV1Url()
        {
            return GetFullServerServicesURL() + "/configbycategory";
        }
        #endregion

        #region GoogleCloud
        public string GetGoogleAccessTokenFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/storage/token/refresh";
        }
        #endregion GoogleCloud

        #region CustomeServiceUrlProvider

        /// <summary>
        /// Current sign-in uses the v4 root; the obsolete variant keeps the identical path on the
        /// v3 root, so only the version segment differs.
        /// </summary>
        public string GetCustomerSignInFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/customer/signin";
        }

        [Obsolete("[3.13.0] New server should use GetCustomerSignInFullUrl V4")]
        public string GetOldCustomerSignInFullUrl()
        {
            return GetFullServerV3ServicesURL() + "/customer/signin";
        }
        #endregion

        #region CustomerCheckingIOService
        public string GetScanCustomerFullURL()
        {
            return GetFullServerV4ServicesURL() + "/validate/customer";
        }
        #endregion CustomerCheckingIOService

        #region Shopping Experience
        /// <summary>
        /// The order id is appended as its decimal text straight into the query string. For orderId
        /// 42 the result is S + "/services/v4/order/rate?orderId=42".
        /// </summary>
        public string GetShoppingExperienceRatingFullURL(long orderId)
        {
            return GetFullServerV4ServicesURL() + "/order/rate?orderId=" + orderId;
        }
        #endregion

        #region Shopping Past Transactions
        public string GetHistoricalPaidTransactionsv4FullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/historical/paid";
        }
        #endregion

        #region Invoice
        /// <summary>
        /// string.Format gives the same shape here as the concatenation used elsewhere: orderId 7
        /// yields S + "/services/v4/invoice?orderId=7". GetInvoiceImageFullURL differs only in the
        /// invoiceImg segment.
        /// </summary>
        public string GetInvoiceFileFullURL(long orderId)
        {
            return GetFullServerV4ServicesURL() + string.Format("/invoice?orderId={0}", orderId);
        }

        public string GetInvoiceImageFullURL(long orderId)
        {
            return GetFullServerV4ServicesURL() + string.Format("/invoiceImg?orderId={0}", orderId);
        }
        #endregion Invoice

        #region EulaPolicySwitch
        public string GetApproveEulaFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/eula/approve";
        }

        [Obsolete("New server should use GetApproveEulaFullUrl V4 - Release 3.12")]
        public string GetApproveEulaV3FullUrl()
        {
            return GetFullServerServicesURL() + "/eula/approve";
        }
        #endregion EulaPolicySwitch

        #region Login Barcode
        public string GetSecurityLoginFullUrl()
        {
            return GetFullServerSecurityURL() + "/login";
        }
        #endregion  Login Barcode

        #region Order Lookup
        /// <summary>
        /// The admin lookup nests the same path under /admin, giving S +
        /// "/services/v4/admin/order/lookup" against S + "/services/v4/order/lookup" here.
        /// </summary>
        public string GetOrderLookupFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/lookup";
        }

        [Obsolete("New server should use GetOrderLookupFullUrl V4 -  Release 3.14.0")]
        public string GetOrderLookupV1FullUrl()
        {
            return GetFullServerServicesURL() + "/order/lookup";
        }

        public string GetAdminOrderLookupFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/admin/order/lookup";
        }
        #endregion

        #region DataPattern
        public string GetDataPatternRecognizeFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/datapattern/recgonize";
        }
        #endregion

        #region OrderService
        /// <summary>
        /// The scan and delete endpoints pair up by segment under /services/v4/order: scan/item
        /// with delete/item, and scan/bundleitem with delete/bundleitem.
        /// </summary>
        public string GetScanCartFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/cart";
        }

        public string GetAddItemToOrderFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/item";
        }

        public string GetAddBundledItemFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/bundleitem";
        }

        public string GetDeleteItemsFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/delete/item";
        }

        public string GetDeleteBundledItemFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/delete/bundleitem";
        }

        public string GetSyncOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/sync";
        }
        #endregion OrderService


        #region BagsService
        public string GetBagsFullUrl()
        {
            return GetFullServerV4MaintenanceURL() + "/find/packs";
        }
        #endregion

        #region Order Validation
        public string GetOrderValidateEndpoint()
        {
            return GetFullServerV4ServicesURL() + "/mobile/order/validate";
        }
        #endregion

        #region Release Order

        /// <summary>
        /// Unlike the other paths, this one ends with '/', so any text a caller appends lands
        /// directly after it with no extra separator.
        /// </summary>
        public string GetReleaseOrderFullURL()
        {
            return GetFullServerV4ServicesURL() + "/mobile/releaseorder/";
        }

        #endregion

        #region SCANORDERRECOVERY

        public string GetOrderScanFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/scan";
        }

        [Obsolete("[3.14.0] Should use OrderScan v4 service - GetOrderScanFullURL")]
        public string GetOrderRecoveryFullURL()
        {
            return GetFullServerV2ServicesURL() + "/order/recovery";
        }

        #endregion

        #region LinkedBarcodes

        public string GetLinkedItemBarcodesUrl()
        {
            return GetFullServerV4ServicesURL() + "/item/getlinkedbarcodes";
        }

        #endregion LinkedBarcodes

        #region GetOwnedPackages

        public string GetOwnedPackagesUrl()
        {
            return GetFullServerV4ServicesURL() + "/packages/own";
        }
        #endregion GetOwnedPackages

        #region CalculateWeight
        public string GetCalculateWeightFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/calculateweight";
        }
        #endregion CalculateWeight

        #region FindShoppingBags
        public string GetFindShoppingBagsUrl()
        {
            return GetFullServerV4ServicesURL() + "/bag/find";
        }
        #endregion FindShoppingBags

        #region AddShoppingBags
        public string GetAddShoppingBagsUrl()
        {
            return GetFullServerV4ServicesURL() + "/bag/add";
        }
        #endregion AddShoppingBags

        #region RemoveShoppingBags
        public string GetRemoveShoppingBagsUrl()
        {
            return GetFullServerV4ServicesURL() + "/bag/delete";
        }
        #endregion RemoveShoppingBags

        #region DepartmentFunctionality

        public string GetDepartmentsSearchResult()
        {
            return GetFullServerV4ServicesURL() + "/department/search";
        }

        /// <summary>
        /// Adding a department item goes to the v5 root, while removing one stays on v4, so the two
        /// halves of this feature target different service versions.
        /// </summary>
        public string GetAddDepartmentToOrderFullUrl()
        {
            return GetFullServerV5ServicesURL() + "/order/scan/departmentitem";
        }

        public string GetDeleteDepartmentToOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/delete/departmentitem";
        }
        #endregion DepartmentFunctionality

        #region PriceOverride

        /// <summary>
        /// Price override, basket calculation, department add and admin login are the four
        /// endpoints built on the v5 root.
        /// </summary>
        public string GetPriceOverrideFullUrl()
        {
            return GetFullServerV5ServicesURL() + "/item/override/saleprice";
        }

        #endregion

        #region BasketCalculation
        public string GetBasketCalculationEndPoint()
        {
            return GetFullServerV5ServicesURL() + "/basketcalculation";
        }
        #endregion

        #region Post Order To Cashier

        public string GetPostOrderToCashierEndPoint()
        {
            return GetFullServerV4ServicesURL() + "/order/post";
        }

        #endregion Post Order To Cashier

        #region Payment service
        /// <summary>
        /// Both getters use the same path on different roots: S +
        /// "/services/mobile/paymentSecureToken" here and S +
        /// "/services/v2/mobile/paymentSecureToken" in the V2 variant.
        /// </summary>
        public string GetMobilePaymentSecureTokenUrl()
        {
            return GetFullServerServicesURL() + "/mobile/paymentSecureToken";
        }

        public string GetMobilePaymentSecureTokenUrlV2()
        {
            return GetFullServerV2ServicesURL() + "/mobile/paymentSecureToken";
        }

        public string GetUserPayment3DSecureTokenFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/mobile/userSecureToken";
        }

        public string GetSaveShopperPaymentTokenFullUrl()
        {
            return GetFullServerV4MaintenanceURL() + "/shoppers/token/save";
        }

        public string GetDeleteShopperPaymentTokenFullUrl()
        {
            return GetFullServerV4MaintenanceURL() + "/shoppers/token/delete";
        }

        public string GetPayOrderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/pay";
        }

        #endregion Payment service

        #region Digital Wallet service
        public string GetPayWithDigitalWalletUrl()
        {
            return GetFullServerV4ServicesURL() + "/payment/pay";
        }

        # endregion Digital Wallet service

        #region Digital Invoice
        public string GetDigitalInvoiceUrl()
        {
            return GetFullServerV4ServicesURL() + "/lasa/invoice";
        }

        #endregion Digital Invoice

        #region OTH
        /// <summary>
        /// Spelled out from the v4 root, this yields the same string as
        /// GetFullServerV4MaintenanceURL() + "/update/order/paystatus", namely S +
        /// "/services/v4/maintenance/update/order/paystatus".
        /// </summary>
        public string GetOTHPayStatusUrl()
        {
            return GetFullServerV4ServicesURL() + "/maintenance/update/order/paystatus";
        }

        #endregion

        #region Ticketing service

        public string GetLoadTicketServiceUrl()
        {
            return GetFullServerV4ServicesURL() + "/ticket/post";
        }

        #endregion Ticketing service

        #region ETISALAT service

        public string getEtisalatPaymentFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/ticket/post";
        }

        #endregion Ticketing service

        #region AdminService
        /// <summary>
        /// Admin login uses the v5 root and takes no identifier. The obsolete variants below append
        /// the uuid as a raw path segment: uuid "abc" gives S + "/services/v4/admin/auth/abc". A
        /// null uuid leaves the URL ending in "/admin/auth/", because concatenation treats null as
        /// empty.
        /// </summary>
        public string GetAdminLoginFullURL()
        {
            return GetFullServerV5ServicesURL() + "/admin/auth";
        }



        [Obsolete("[3.16.0] New server should use GetAdminLoginFullUrl V4")]
        public string GetAdminAuthFullURL(string uuid)
        {
            return GetFullServerV4ServicesURL() + "/admin/auth/" + uuid;
        }

        [Obsolete("[3.15.0] New server should use GetAdminAuthFullURL V4")]
        public string GetAdminV2AuthFullURL(string uuid)
        {
            return GetFullServerV2ServicesURL() + "/admin/auth/" + uuid;
        }

        /// <summary>
        /// This getter and its obsolete V2 variant share the path /store/activity/user and differ
        /// only in the root, v4 versus v2.
        /// </summary>
        public string GetStoresForUserFullURL()
        {
            return GetFullServerV4ServicesURL() + "/store/activity/user";
        }

        [Obsolete("New server should use GetStoresForUserFullURL V2 -  Release 3.15.0")]
        public string GetStoresForUserV2FullURL()
        {
            return GetFullServerV2ServicesURL() + "/store/activity/user";
        }

        public string GetOrderHeaderFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/header";
        }

        public string GetChangePasswordFullURL()
        {
            return GetFullServerV4MaintenanceURL() + "/users/password/save";
        }
        #endregion AdminService

        #region ManagerApproval
        public string GetManagerApprovalUrl()
        {
            return GetFullServerV4ServicesURL() + "/managerapproval/approve";
        }

        public string GetManagerApprovalCheckUrl()
        {
            return GetFullServerV4ServicesURL() + "/managerapproval/check";
        }
        #endregion ManagerApproval

        #region Hijack Order

        public string GetHijackOrderFullURL()
        {
            return GetFullServerV4ServicesURL() + "/admin/hijack";
        }

        /// <summary>
        /// The admin item scan reuses the customer scan path with "/admin" appended, so it sits
        /// below /order/scan/item rather than in a separate admin tree.
        /// </summary>
        public string GetAddItemToOrderFullURLAdmin()
        {
            return GetFullServerV4ServicesURL() + "/order/scan/item/admin";
        }
        #endregion Hijack Order

        #region Check Order

        public string GetOverrideValidationFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/overrideValidation";
        }
        #endregion Check Order

        #region ApproveIntervention

        public string GetApproveInterventionFullURL()
        {
            return GetFullServerV4ServicesURL() + "/administration/intervention/approve";
        }
        #endregion ApproveIntervention

        #region OrderRescan

        public string GetAdminOrderRescanFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/rescan";
        }
        #endregion OrderRescan

        #region CartService

        public string GetRemoveCartFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/cart/remove";
        }
        #endregion CartService

        #region BoxService
        public string GetBoxListByStoreFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getbystoreid";
        }

        public string GetRebootWaveFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/box/reboot";
        }

        public string GetImageFromBoxFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getimage";
        }

        public string GetResetBoxFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/reset";
        }
        #endregion

        #region StoreService

        public string GetAllStoresFullURL()
        {
            return GetFullServerV4ServicesURL() + "/stores";
        }

        #endregion StoreService

        #region WeightSignature

        public string GetHistoricalWeightSignaturesFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/samplerhistory";
        }

        public string GetItemForSampleFullURL()
        {
            return GetFullServerV4ServicesURL() + "/itemforsamples";
        }

        public string GetAddWeightSignatureFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/sample/item";
        }

        public string GetItemWeightSignatureFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/weightsignatures";
        }

        public string GetDeleteItemWeightSignaturesFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/sample/item/delete";
        }
        #endregion WeightSignature

        #region Maintenance

        /// <summary>
        /// Of this group, only GetSaveCartFullURL goes through a /maintenance segment; the cart
        /// find and box weight lookups are plain v4 paths.
        /// </summary>
        public string GetCartFullURL()
        {
            return GetFullServerV4ServicesURL() + "/cart/find";
        }

        public string GetWeightFromBoxFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getweight";
        }

        public string GetWeightFromBoxByBarcodeFullURL()
        {
            return GetFullServerV4ServicesURL() + "/box/getweight/bybarcode";
        }

        public string GetSaveCartFullURL()
        {
            return GetFullServerV4ServicesURL() + "/maintenance/carts/save";
        }

        #endregion

        #region PMS

        public string GetHeartBitFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/heartbeat";
        }

        public string GetWallsByStoreFullURL()
        {
            return GetFullServerV4ServicesURL() + "/wall/bystore";
        }

        public string GetRegisterCradleFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/cradle/register";
        }

        #endregion PMS

        #region DataBaseVersionServices

        /// <summary>
        /// Written out from the v4 root, this equals GetFullServerV4MaintenanceURL() +
        /// "/version/search".
        /// </summary>
        public string GetVersionFullURL()
        {
            return GetFullServerV4ServicesURL() + "/maintenance/version/search";
        }

        #endregion DataBaseVersionServices

        #region CheckAlive

        /// <summary>
        /// The only builder that ignores the configured server and uses the caller's baseUrl as is.
        /// A base "B" yields "B/maintenance/checkalive". A null baseUrl yields just
        /// "/maintenance/checkalive", since string concatenation treats null as empty.
        /// </summary>
        public string GetLocalCheckAliveFullUrl(string baseUrl)
        {
            return baseUrl + "/maintenance/checkalive";
        }

        #endregion CheckAlive

        #region UnlockOrder

        public string GetOrderUnlockFullURL()
        {
            return GetFullServerV4ServicesURL() + "/order/unlock";
        }

        #endregion UnlockOrder

        #region Member

        public string GetRegisterMemberFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/member/register";
        }

        #endregion Member

        #region Keys provider
        public string GetMetroKeyFullUrl()
        {
            return GetFullServerV4SecurityURL() + "/keys/private";
        }
        #endregion

        #region Metro invoice

        /// <summary>
        /// Same query shape as the invoice URLs above, with one extra path segment before invoice
        /// and invoiceImg.
        /// </summary>
        public string GetMetroInvoiceFileFullUrl(long orderId)
        {
            return GetFullServerV4ServicesURL() + string.Format("/metro/invoice?orderId={0}", orderId);
        }

        public string GetMetroInvoiceImageFullUrl(long orderId)
        {
            return GetFullServerV4ServicesURL() + string.Format("/metro/invoiceImg?orderId={0}", orderId);
        }

        #endregion Metro invoice

        #region Metro image download

        public string GetMetroCzItemImageFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/metro-cz/imageurl";
        }
        #endregion Metro image download

        #region Smart Device SDK
        /// <summary>
        /// Shares the v4 root with GetOrderValidateEndpoint but omits the /mobile segment. The two
        /// therefore resolve to /services/v4/order/validate and /services/v4/mobile/order/validate
        /// respectively.
        /// </summary>
        public string GetSdkValidateFullUrl()
        {
            return GetFullServerV4ServicesURL() + "/order/validate";
        }
        #endregion Smart Device SDK
    }
}
