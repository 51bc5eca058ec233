/*
 * Supplies the full URL for each service endpoint the app calls, one getter per endpoint. Most
 * getters take no arguments. A few take a uuid (the admin auth pair) or an order id (invoice file,
 * invoice image and shopping experience rating), so their result can differ from call to call.
 * Several endpoints come in more than one variant, such as admin and plain, old and current, or
 * numbered versions. Each variant has its own getter, and callers choose one explicitly.
 */
namespace Shared
{
    public interface IServiceUrlProvider
    {
        string GetAddDepartmentToOrderFullUrl();

        /// <summary>
        /// The plain getter; the admin variant of the same operation follows.
        /// </summary>
        string GetAddItemToOrderFullURL();

        string GetAddItemToOrderFullURLAdmin();

        string GetAddShoppingBagsUrl();

        string GetAddWeightSignatureFullUrl();

        /// <summary>
        /// Takes a uuid argument, as does the V2 getter of the same call.
        /// </summary>
        string GetAdminAuthFullURL(string uuid);

        string GetAdminLoginFullURL();

        string GetAdminOrderLookupFullUrl();

        string GetAdminOrderRescanFullUrl();

        string GetAdminV2AuthFullURL(string uuid);

        string GetAllStoresFullURL();

        string GetApproveEulaFullUrl();

        string GetApproveEulaV3FullUrl();

        string GetApproveInterventionFullURL();

        string GetBagsFullUrl();

        string GetBoxListByStoreFullURL();

        string GetCalculateWeightFullUrl();

        string GetCartFullURL();

        string GetChangePasswordFullURL();

        string GetCustomerSignInFullUrl();

        string GetDataPatternRecognizeFullUrl();

        string GetDeleteBundledItemFullURL();

        string GetDeleteDepartmentToOrderFullUrl();

        string GetDeleteItemWeightSignaturesFullUrl();

        string GetDeleteItemsFullUrl();

        string GetDepartmentsSearchResult();

        string GetDigitalInvoiceUrl();

        string GetFindShoppingBagsUrl();

        string GetGoogleAccessTokenFullUrl();

        string GetHijackOrderFullURL();

        string GetHistoricalPaidTransactionsv4FullURL();

        string GetHistoricalWeightSignaturesFullUrl();

        string GetImageFromBoxFullURL();

        /// <summary>
        /// Takes an order id, as does the invoice image getter.
        /// </summary>
        string GetInvoiceFileFullURL(long orderId);

        string GetInvoiceImageFullURL(long orderId);

        string GetItemForSampleFullURL();

        string GetItemWeightSignatureFullUrl();

        string GetLinkedItemBarcodesUrl();

        string GetManagerApprovalCheckUrl();

        string GetManagerApprovalUrl();

        /// <summary>
        /// One of three mobile configuration getters: unversioned, V1 and V4.
        /// </summary>
        string GetMobileConfiguration();

        string GetMobileConfigurationV1Url();

        string GetMobileConfigurationV4();

        /// <summary>
        /// An older customer sign-in getter, separate from GetCustomerSignInFullUrl.
        /// </summary>
        string GetOldCustomerSignInFullUrl();

        string GetOrderHeaderFullUrl();

        string GetOrderLookupFullUrl();

        string GetOrderLookupV1FullUrl();

        string GetOrderRecoveryFullURL();

        string GetOrderScanFullURL();

        string GetOrderUnlockFullURL();

        string GetOrderValidateEndpoint();

        string GetOverrideValidationFullURL();

        string GetOwnedPackagesUrl();

        string GetPayWithDigitalWalletUrl();

        string GetPostOrderToCashierEndPoint();

        string GetPriceOverrideFullUrl();

        string GetRebootWaveFullUrl();

        string GetReleaseOrderFullURL();

        string GetRemoveCartFullUrl();

        string GetRemoveShoppingBagsUrl();

        string GetResetBoxFullURL();

        string GetSaveCartFullURL();

        string GetScanCartFullURL();

        string GetScanCustomerFullURL();

        string GetSdkValidateFullUrl();

        string GetSecurityLoginFullUrl();

        /// <summary>
        /// Takes the order id of the order being rated.
        /// </summary>
        string GetShoppingExperienceRatingFullURL(long orderId);

        string GetStoresForUserFullURL();

        string GetStoresForUserV2FullURL();

        string GetSyncOrderFullUrl();

        string GetVersionFullURL();

        string GetWeightFromBoxByBarcodeFullURL();

        string GetWeightFromBoxFullURL();
    }
}
