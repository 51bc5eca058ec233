/*
 * Collects the app's concrete SmartException types. Each one is a parameterless class whose
 * constructor passes one fixed numeric code and one ExceptionLevel to the SmartException base, so
 * a condition is raised or reported just by constructing the type. Most codes come from the Codes
 * enum cast to int, and a few pass literal numbers. Some pass extra string keys after the level,
 * and NetworkSmartException gathers the network-related types under one abstract base so they can
 * be caught or tested as one type. A handful start from GENERAL_EXCEPTION and then overwrite the
 * inherited code field in their constructor body, so the code left on the object is the later,
 * more specific value.
 */
namespace Shared {
    /// <summary>
    /// Reports a completed wave reset at Info level with WAVE_RESET_SUCCESS, so successes travel
    /// through the same exception hierarchy as failures.
    /// </summary>
    public class WaveRebootSuccessSmartException : SmartException {
        public WaveRebootSuccessSmartException()
            : base((int)Codes.WAVE_RESET_SUCCESS, ExceptionLevel.Info) {
        }
    }

    /// <summary>
    /// Uses the same Info level as the wave reset type above, but with its own
    /// WAVE_SCALE_RESET_SUCCESS code.
    /// </summary>
    public class WaveScaleResetSuccessSmartException : SmartException {
        public WaveScaleResetSuccessSmartException()
            : base((int)Codes.WAVE_SCALE_RESET_SUCCESS, ExceptionLevel.Info) {
        }
    }

    /// <summary>
    /// Carries ERROR_CODE_NO_WEIGHT at Error level; the class name and the code name differ, so
    /// search for uses by the class.
    /// </summary>
    public class CartZeroWeightException : SmartException {
        public CartZeroWeightException()
            : base((int)Codes.ERROR_CODE_NO_WEIGHT, ExceptionLevel.Error) {
        }

    }

    /// <summary>
    /// The sampling types from here down use Error level, except SamplingHasOutliersSmartException,
    /// which uses Approve.
    /// </summary>
    public class SamplingIlleagelWeightSmartException : SmartException {
        public SamplingIlleagelWeightSmartException()
            : base((int)Codes.SAMPLING_ILLEAGEL_WEIGHT, ExceptionLevel.Error) {
        }

    }

    public class SamplingNoWeightSmartException : SmartException {
        public SamplingNoWeightSmartException()
            : base((int)Codes.SAMPLING_NO_WEIGHT, ExceptionLevel.Error) {
        }

    }

    /// <summary>
    /// Carries SAMPLING_ITEM_SIGNATURE_NOT_FOUND, although the class name speaks of a wave.
    /// </summary>
    public class SamplingWaveNotFoundSmartException : SmartException {
        public SamplingWaveNotFoundSmartException()
            : base((int)Codes.SAMPLING_ITEM_SIGNATURE_NOT_FOUND, ExceptionLevel.Error) {
        }

    }

    /// <summary>
    /// Unlike the other sampling types, it is raised at Approve level rather than Error.
    /// </summary>
    public class SamplingHasOutliersSmartException : SmartException {
        public SamplingHasOutliersSmartException()
            : base((int)Codes.SAMPLING_HAS_OUTLIERS, ExceptionLevel.Approve) {
        }

    }

    /// <summary>
    /// Passes a literal code instead of a Codes member, then two string keys after the level; the
    /// first sits in the position that NetworkSmartException names okKey.
    /// </summary>
    public class CameraPermissionRequiredSmartException : SmartException {
        public CameraPermissionRequiredSmartException()
            : base(70001, ExceptionLevel.Approve, "goToSettings", "closeApp") {
        }
    }

    public class QuantityLimitSmartException : SmartException {
        public QuantityLimitSmartException()
            : base((int)Codes.QUANTITY_LIMIT, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Carries NEW_ORDER at Approve level.
    /// </summary>
    public class NewOrderSmartException : SmartException {
        public NewOrderSmartException()
            : base((int)Codes.NEW_ORDER, ExceptionLevel.Approve) {
        }
    }

    /// <summary>
    /// Carries ERROR_CODE_ORDER_ALREADY_PUSHED at Error level; HijackOrderActionHandler matches the
    /// same code on OrderSmartWarning, which is a separate warning path.
    /// </summary>
    public class OrderPushedExcpetion : SmartException {
        public OrderPushedExcpetion()
            : base((int)Codes.ERROR_CODE_ORDER_ALREADY_PUSHED, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Uses Info level, although its code constant carries the ERROR_CODE_ prefix.
    /// </summary>
    public class OrderValidatedSuccessSmartException : SmartException {
        public OrderValidatedSuccessSmartException()
            : base((int)Codes.ERROR_CODE_ORDER_VALIDATED_SUCCESSFULLY, ExceptionLevel.Info) {
        }
    }

    public class NoItemsInOrderSmartException : SmartException {
        public NoItemsInOrderSmartException()
            : base((int)Codes.ERROR_CODE_NO_ITEMS_IN_ORDER_TO_VALIDATE, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// The warning and error order responses share the ORDER_RESOPNSE prefix but differ in level:
    /// Approve here, Error in the next type.
    /// </summary>
    public class OrderResponseWarningSmartException : SmartException {
        public OrderResponseWarningSmartException()
            : base((int)Codes.ORDER_RESOPNSE_WARNING, ExceptionLevel.Approve) {
        }
    }

    public class OrderResponseErrorSmartException : SmartException {
        public OrderResponseErrorSmartException()
            : base((int)Codes.ORDER_RESOPNSE_ERROR, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Carries ERROR_CODE_NOT_TENDERED_CARTS at Error level; the edit-mode variant below has its
    /// own NO_CART_IN_EDIT_MODE code.
    /// </summary>
    public class OrderWithoutCartSmartException : SmartException {
        public OrderWithoutCartSmartException()
            : base((int)Codes.ERROR_CODE_NOT_TENDERED_CARTS, ExceptionLevel.Error) {
        }
    }

    public class OrderWithoutCartEditModeSmartException : SmartException {
        public OrderWithoutCartEditModeSmartException()
            : base((int)Codes.NO_CART_IN_EDIT_MODE, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Even the successful reconcile is raised at Approve level, not Info.
    /// </summary>
    public class OrderRecoverySmartException : SmartException {
        public OrderRecoverySmartException()
            : base((int)Codes.ORDER_RECONCILE_SUCCESSFUL, ExceptionLevel.Approve) {
        }
    }

    /// <summary>
    /// The admin and user reconcile warnings both use Approve level but carry different codes, so
    /// callers can tell them apart by code as well as by type.
    /// </summary>
    public class AdminOrderRecoveryConfirmSmartException : SmartException {
        public AdminOrderRecoveryConfirmSmartException()
            : base((int)Codes.ORDER_RECONCILE_WARNING, ExceptionLevel.Approve) {
        }
    }

    public class OrderLiveSmartException : SmartException {
        public OrderLiveSmartException()
            : base((int)Codes.ORDER_IS_LIVE, ExceptionLevel.Error) {
        }
    }

    public class UserOrderRecoveryConfirmSmartException : SmartException {
        public UserOrderRecoveryConfirmSmartException()
            : base((int)Codes.USER_OFFLINE_ORDER_RECONCILE_WARNING, ExceptionLevel.Approve) {
        }
    }

    /// <summary>
    /// Carries GO_BACK_FROM_ORDER_SPLITTING at Approve level.
    /// </summary>
    public class GoBackFromSplittingOrderSmartException : SmartException {
        public GoBackFromSplittingOrderSmartException()
            : base((int)Codes.GO_BACK_FROM_ORDER_SPLITTING, ExceptionLevel.Approve) {
        }
    }

    public class OrderNotYetPaidSmartException : SmartException {
        public OrderNotYetPaidSmartException()
            : base((int)Codes.UNPAID_ORDER_SELECTED, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Unlocking uses separate types for each step: ORDER_UNLOCK_CONFIRM at Approve here, and
    /// ORDER_UNLOCK_SUCCESS at Info in the next type.
    /// </summary>
    public class OrderUnlockSmartException : SmartException {
        public OrderUnlockSmartException()
            : base((int)Codes.ORDER_UNLOCK_CONFIRM, ExceptionLevel.Approve) {
        }
    }

    public class OrderUnlockedSmartException : SmartException {
        public OrderUnlockedSmartException()
            : base((int)Codes.ORDER_UNLOCK_SUCCESS, ExceptionLevel.Info) {
        }
    }

    /// <summary>
    /// Passes "confirm" and "cancel" keys after the Approve level; it is the only Codes-based type
    /// in this file that gives two keys.
    /// </summary>
    public class RePostOrderSmartException : SmartException {
        public RePostOrderSmartException()
            : base((int)Codes.ORDER_REPOST_CONFIRM, ExceptionLevel.Approve, "confirm", "cancel") {
        }
    }

    public class RePostOrderSuccessSmartException : SmartException {
        public RePostOrderSuccessSmartException()
            : base((int)Codes.ORDER_REPOST_SUCCESS, ExceptionLevel.Info) {
        }
    }
    /// <summary>
    /// Carries ADVICE_NOTE_ALREADY_SENT at Error level.
    /// </summary>
    public class AdviceNoteAlreadySentException : SmartException {
        public AdviceNoteAlreadySentException()
            : base((int)Codes.ADVICE_NOTE_ALREADY_SENT, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Forwards code and level unchanged and passes okKey as the third base argument; okKey stays
    /// null unless a subclass supplies one.
    /// </summary>
    public abstract class NetworkSmartException : SmartException {
        public NetworkSmartException(int code, ExceptionLevel level, string okKey = null)
            : base(code, level, okKey) {
        }
    }

    /// <summary>
    /// Supplies "tryAgain" as okKey at Approve level.
    /// </summary>
    public class NetworkTryAgainSmartException : NetworkSmartException {
        public NetworkTryAgainSmartException()
            : base((int)Codes.NETWORK_TRY_AGAIN, ExceptionLevel.Approve, "tryAgain") {
        }
    }


    /// <summary>
    /// Shares NETWORK_TRY_AGAIN with NetworkTryAgainSmartException but uses Warning level and no
    /// okKey, so the two differ only by level, key and type.
    /// </summary>
    public class TimeOutSmartException : NetworkSmartException {
        public TimeOutSmartException()
            : base((int)Codes.NETWORK_TRY_AGAIN, ExceptionLevel.Warning) {
        }
    }

    /// <summary>
    /// Sits under NetworkSmartException with HISTORY_INVOICE_OFFLINE at Error level, while the
    /// scan-offline type below uses Warning.
    /// </summary>
    public class HistoryInvoiceOfflineSmartException : NetworkSmartException {
        public HistoryInvoiceOfflineSmartException()
            : base((int)Codes.HISTORY_INVOICE_OFFLINE, ExceptionLevel.Error) {
        }
    }

    public class ScanItemsOfflineSmartException : NetworkSmartException {
        public ScanItemsOfflineSmartException()
            : base((int)Codes.SCAN_ITEMS_OFFLINE, ExceptionLevel.Warning) {
        }
    }

    /// <summary>
    /// Uses the same WIFI_AVAILABLE code as WifiAvailableConfirmException; only the level differs,
    /// Info here and Approve there.
    /// </summary>
    public class WifiAvailableException : NetworkSmartException {
        public WifiAvailableException()
            : base((int)Codes.WIFI_AVAILABLE, ExceptionLevel.Info) {
        }
    }

    public class WifiAvailableConfirmException : NetworkSmartException {
        public WifiAvailableConfirmException()
            : base((int)Codes.WIFI_AVAILABLE, ExceptionLevel.Approve) {
        }
    }

    /// <summary>
    /// All credit card validation types from here to the CVV ones use Error level, with one code
    /// for each missing or invalid field.
    /// </summary>
    public class CreditCardTypeNotSelectedSmartException : SmartException {
        public CreditCardTypeNotSelectedSmartException()
            : base((int)Codes.CC_TYPE_NOT_SELECTED, ExceptionLevel.Error) {
        }
    }

    public class CreditCardNumberNotFilledSmartException : SmartException {
        public CreditCardNumberNotFilledSmartException()
            : base((int)Codes.CC_LAST4DIGIT_NOT_FILLED, ExceptionLevel.Error) {
        }
    }

    public class CreditCardNumberInvalidSmartException : SmartException {
        public CreditCardNumberInvalidSmartException()
            : base((int)Codes.CC_LAST4DIGIT_INVALID, ExceptionLevel.Error) {
        }
    }

    public class CreditCardInvalidExpDateSmartException : SmartException {
        public CreditCardInvalidExpDateSmartException() :
          base((int)Codes.INVALID_EXP_DATE, ExceptionLevel.Error) {
        }
    }

    public class CreditCardCvvNotFilledSmartException : SmartException {
        public CreditCardCvvNotFilledSmartException()
            : base((int)Codes.CC_CVV_NOT_FILLED, ExceptionLevel.Error) {
        }
    }

    public class CreditCardCvvInvalidSmartException : SmartException {
        public CreditCardCvvInvalidSmartException()
            : base((int)Codes.CC_CVV_INVALID, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Digital wallet and OTH payment failures are separate types with separate codes, both at
    /// Error level.
    /// </summary>
    public class DigitalWalletPaymentFailedSmartException : SmartException {
        public DigitalWalletPaymentFailedSmartException()
            : base((int)Codes.DIGITAL_WALLET_PAYMENT_FAILED, ExceptionLevel.Error) {
        }
    }

    public class OTHPaymentFailedSmartException : SmartException {
        public OTHPaymentFailedSmartException()
            : base((int)Codes.OTH_PAYMENT_FAILED, ExceptionLevel.Error) {
        }
    }

    /// <summary>
    /// Carries COUPON_ALREADY_SCANNED at Error level.
    /// </summary>
    public class CouponIsScannedSmartException : SmartException {
        public CouponIsScannedSmartException()
            : base((int)Codes.COUPON_ALREADY_SCANNED, ExceptionLevel.Error) {
        }
    }
    /// <summary>
    /// Passes a literal code at Warning level instead of a Codes member.
    /// </summary>
    public class MetroInvoiceNotFoundSmartException : SmartException {
        public MetroInvoiceNotFoundSmartException() : base(903, ExceptionLevel.Warning)
        {
        }
    }

    /// <summary>
    /// Carries MEMBER_NOT_REGISTED at Approve level.
    /// </summary>
    public class MemberNotRegisteredException : SmartException {
        public MemberNotRegisteredException()
            : base((int)Codes.MEMBER_NOT_REGISTED, ExceptionLevel.Approve) {
        }
    }

    /// <summary>
    /// Carries NO_HISTORICAL_ORDERS at Info level.
    /// </summary>
    public class NoHistoricalOrdersSmartException : SmartException {
        public NoHistoricalOrdersSmartException()
            : base((int)Codes.NO_HISTORICAL_ORDERS, ExceptionLevel.Info) {
        }
    }
    /// <summary>
    /// Carries FILE_NOT_FOUND_SUBSCRIPTION_LEVEL_ERROR rather than a history-specific code.
    /// </summary>
    public class HistoryInvoiceNotFoundSmartException : SmartException {
        public HistoryInvoiceNotFoundSmartException()
            : base((int)Codes.FILE_NOT_FOUND_SUBSCRIPTION_LEVEL_ERROR, ExceptionLevel.Error) {
        }
    }
    /// <summary>
    /// Carries INVOICE_DOWNLOAD_FAILED at Warning level.
    /// </summary>
    public class InvoiceDownloadFailedSmartException : SmartException {
        public InvoiceDownloadFailedSmartException()
            : base((int)Codes.INVOICE_DOWNLOAD_FAILED, ExceptionLevel.Warning) {
        }
    }

    /// <summary>
    /// Keeps GENERAL_EXCEPTION as its code; ApproveEulaActionHandler's ReportError returns early
    /// for that code.
    /// </summary>
    public class GeneralSmartException : SmartException {
        public GeneralSmartException() : base((int)Codes.GENERAL_EXCEPTION, ExceptionLevel.Error) {}
    }

    /// <summary>
    /// Starts from GENERAL_EXCEPTION like GeneralSmartException, then replaces the code in the
    /// constructor body.
    /// </summary>
    public class GenralJsonSerializtionSmartException : SmartException {
        public GenralJsonSerializtionSmartException() : base((int)Codes.GENERAL_EXCEPTION, ExceptionLevel.Error)
        {
            // Runs after the base constructor, so GenralJsonSerializtionExceptionCode is the code
            // left on the object, and comparisons with GENERAL_EXCEPTION see this value instead.
            code = GenralJsonSerializtionExceptionCode;
        }
    }

    public class GenralNullReferenceSmartException : SmartException
    {
        /// <summary>
        /// Follows the same pattern as the JSON type: the base receives GENERAL_EXCEPTION, and the
        /// body replaces it.
        /// </summary>
        public GenralNullReferenceSmartException() : base((int)Codes.GENERAL_EXCEPTION, ExceptionLevel.Error)
        {
            // Overwrites the base code with GenralNullReferenceExceptionCode after construction.
            code = GenralNullReferenceExceptionCode;
        }
    }

    public class ServiceNotFoundSmartException : SmartException
    {
        public ServiceNotFoundSmartException() : base((int)Codes.GENERAL_EXCEPTION, ExceptionLevel.Error)
        {
            // Overwrites the base code with ServiceNotFoundExceptopnCode; SignInActionHandler
            // reaches a separate ReportServiceNotFound path for NOT_FOUND_EXCEPTION.
            code = ServiceNotFoundExceptopnCode;
        }
    }

    public class GeneralSSLTimeOutSmartException : SmartException {
        public GeneralSSLTimeOutSmartException() : base((int)Codes.GENERAL_EXCEPTION, ExceptionLevel.Error) {
            // Overwrites the base code with GenralSSLTimeOutExceptionCode after the base
            // constructor runs.
            code = GenralSSLTimeOutExceptionCode;
        }
    }

    public class ServiceNotAcceptableSmartException : SmartException {
        /// <summary>
        /// Keeps NOT_ACCEPTABLE_EXCEPTION as passed, with no override in the body.
        /// </summary>
        public ServiceNotAcceptableSmartException() : base((int)Codes.NOT_ACCEPTABLE_EXCEPTION, ExceptionLevel.Error) {

        }
    }

    public class ServiceForbiddenSmartException : SmartException {
        /// <summary>
        /// Keeps FROBIDDEN_EXCEPTION as passed, at Error level.
        /// </summary>
        public ServiceForbiddenSmartException() : base((int)Codes.FROBIDDEN_EXCEPTION, ExceptionLevel.Error) {

        }
    }

    public class SystemIsDeadSmartException : SmartException {
        /// <summary>
        /// Uses a literal code and then sets fixed English text.
        /// </summary>
        public SystemIsDeadSmartException() : base(80006, ExceptionLevel.Error) {
            // These are assigned after the base constructor, so these strings replace any message
            // and description it set.
            message = "System unavailable";
            description = "Press OK to continue";
        }
    }

    public class DemoOfflineOperationIsNotAllowedSmartException : SmartException {
        /// <summary>
        /// Carries DEMO_OPERATION_IS_NOT_ALLOWED at Error level.
        /// </summary>
        public DemoOfflineOperationIsNotAllowedSmartException() : base((int)Codes.DEMO_OPERATION_IS_NOT_ALLOWED, ExceptionLevel.Error) {}
    }

    /// <summary>
    /// The admin types from here to AdminNotAuthorizedSmartException all use the Password level,
    /// each with its own code.
    /// </summary>
    public class AdminEnterPasswordSmartException : SmartException {
        public AdminEnterPasswordSmartException()
            : base((int)Codes.ADMIN_ENTER_PASS, ExceptionLevel.Password) {
        }
    }

    public class AdminWrongPasswordSmartException : SmartException {
        public AdminWrongPasswordSmartException()
            : base((int)Codes.ADMIN_FAIL_PASS, ExceptionLevel.Password) {
        }
    }

    public class AdminExpiredSmartException : SmartException {
        public AdminExpiredSmartException()
            : base((int)Codes.ERROR_CODE_OPERATOR_EXPIRED_PASSWORD, ExceptionLevel.Password) {
        }
    }

    public class AdminDisabledSmartExcpetion : SmartException {
        public AdminDisabledSmartExcpetion()
            : base((int)Codes.ERROR_CODE_ADMIN_DISABLED, ExceptionLevel.Password) {
        }
    }

    public class AdminNotAuthorizedSmartException : SmartException {
        public AdminNotAuthorizedSmartException()
            : base((int)Codes.ADMIN_NOT_AUTHORIZED, ExceptionLevel.Password) {
        }
    }

    /// <summary>
    /// Carries RESCAN_ALL_ITEMS_SUCCESS at Info level.
    /// </summary>
    public class AllItemsReScannedSuccessSmartException : SmartException {
        public AllItemsReScannedSuccessSmartException()
            : base((int)Codes.RESCAN_ALL_ITEMS_SUCCESS, ExceptionLevel.Info) {
        }
    }

    public class ItemAlreadyScannedSmartException : SmartException {
        /// <summary>
        /// Raises a repeat scan at Warning level rather than Error.
        /// </summary>
        public ItemAlreadyScannedSmartException() : base((int)Codes.ITEM_ALREADY_SCANNED, ExceptionLevel.Warning) { }
    }

    public class AdminItemNotFoundSmartException : SmartException {
        /// <summary>
        /// Carries the general ITEM_NOT_FOUND code despite the Admin prefix in its name.
        /// </summary>
        public AdminItemNotFoundSmartException() : base((int)Codes.ITEM_NOT_FOUND, ExceptionLevel.Error) { }
    }

    public class AdminGoBackSmartException : SmartException {
        /// <summary>
        /// Carries GO_BACK_EXCEPTION at Approve level.
        /// </summary>
        public AdminGoBackSmartException() : base((int)Codes.GO_BACK_EXCEPTION, ExceptionLevel.Approve) { }
    }

    public class MissingOverrideValidationReasonSmartException : SmartException {
        /// <summary>
        /// Carries ERROR_CODE_VALIDATION_OVERRIDE_REASON_MISSING at Error level.
        /// </summary>
        public MissingOverrideValidationReasonSmartException() : base((int)Codes.ERROR_CODE_VALIDATION_OVERRIDE_REASON_MISSING, ExceptionLevel.Error) { }
    }

    public class HijackWithNoItemsSmartException : SmartException {
        /// <summary>
        /// Carries ERROR_CODE_NO_ITEMS_IN_ORDER_TO_HIJACK at Error level.
        /// </summary>
        public HijackWithNoItemsSmartException() : base((int)Codes.ERROR_CODE_NO_ITEMS_IN_ORDER_TO_HIJACK, ExceptionLevel.Error) { }
    }

    /// <summary>
    /// The cart removal types use Approve level, with one code each for the last cart, a single
    /// cart and all carts.
    /// </summary>
    public class LastCartSmartException : SmartException {
        public LastCartSmartException() : base((int)Codes.LAST_CART_EXCEPTION, ExceptionLevel.Approve) {
        }
    }

    public class RemoveCartSmartException : SmartException {
        public RemoveCartSmartException() : base((int)Codes.REMOVE_CART_EXCEPTION, ExceptionLevel.Approve) {
        }
    }
    public class RemoveAllCartsException : SmartException {
        public RemoveAllCartsException() : base((int)Codes.REMOVE_ALL_CARTS_EXCEPTION, ExceptionLevel.Approve) {
        }
    }

    /// <summary>
    /// Token expiry also uses Password level, like the admin credential types above.
    /// </summary>
    public class AdminTokenExpiredSmartException : SmartException {
        public AdminTokenExpiredSmartException()
            : base((int)Codes.ERROR_CODE_TOKEN_EXPIRED, ExceptionLevel.Password) {
        }
    }

    /// <summary>
    /// Carries DEVICE_REGISTERED_SUCCESFULLY at Info level.
    /// </summary>
    public class DeviceRegisteredSuccesfullSmartExceptopn : SmartException {
        public DeviceRegisteredSuccesfullSmartExceptopn()
            : base((int)Codes.DEVICE_REGISTERED_SUCCESFULLY, ExceptionLevel.Info) { }
    }

}
