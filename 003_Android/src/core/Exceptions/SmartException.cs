using System;
using Newtonsoft.Json;

namespace Shared
{
    public class SmartException : Exception
    {
        // Codes the app raises itself; server errors carry the server's code, HTTP errors "80" + the HTTP status.
        public enum Codes
        {
            ITEM_NOT_FOUND = 101,
            QUANTITY_LIMIT = 122,
            ITEM_ALREADY_SCANNED = 125,
            COUPON_ALREADY_SCANNED = 126,

            ERROR_CODE_ORDER_ALREADY_PUSHED = 204,
            NEW_ORDER = 230,
            ERROR_CODE_ORDER_VALIDATED_SUCCESSFULLY = 231,
            ERROR_CODE_NO_ITEMS_IN_ORDER_TO_VALIDATE = 232,
            ORDER_RESOPNSE_WARNING = 233,
            ORDER_RESOPNSE_ERROR = 234,
            ERROR_CODE_NOT_TENDERED_CARTS = 235,
            NO_CART_IN_EDIT_MODE = 236,
            ORDER_RECONCILE_SUCCESSFUL = 237,
            ORDER_RECONCILE_WARNING = 238,
            ORDER_IS_LIVE = 239,
            USER_OFFLINE_ORDER_RECONCILE_WARNING = 240,
            GO_BACK_FROM_ORDER_SPLITTING = 241,
            UNPAID_ORDER_SELECTED = 242,
            ORDER_UNLOCK_CONFIRM = 243,
            ORDER_UNLOCK_SUCCESS = 244,
            ORDER_REPOST_CONFIRM = 245,
            ORDER_REPOST_SUCCESS = 246,
            ADVICE_NOTE_ALREADY_SENT = 247,
            ERROR_CODE_VALIDATION_OVERRIDE_REASON_MISSING = 248,
            ERROR_CODE_NO_ITEMS_IN_ORDER_TO_HIJACK = 249,
            ERROR_CODE_ONLY_HIJACKABLE_ORDER_STATUS_ARE_ALLOWED = 250,
            LAST_CART_EXCEPTION = 251,
            REMOVE_CART_EXCEPTION = 252,
            REMOVE_ALL_CARTS_EXCEPTION = 253,
            ERROR_CODE_NO_WEIGHT = 254,
            RESCAN_ALL_ITEMS_SUCCESS = 255,
            GO_BACK_EXCEPTION = 256,

            SAMPLING_ILLEAGEL_WEIGHT = 320,
            SAMPLING_NO_WEIGHT = 321,
            SAMPLING_ITEM_SIGNATURE_NOT_FOUND = 322,
            SAMPLING_HAS_OUTLIERS = 323,
            WAVE_RESET_SUCCESS = 324,
            WAVE_SCALE_RESET_SUCCESS = 325,

            ADMIN_ENTER_PASS = 407,
            ADMIN_FAIL_PASS = 408,
            ERROR_CODE_OPERATOR_EXPIRED_PASSWORD = 414,
            ERROR_CODE_ADMIN_DISABLED = 415,
            ADMIN_NOT_AUTHORIZED = 416,
            ERROR_CODE_TOKEN_EXPIRED = 417,
            DEVICE_REGISTERED_SUCCESFULLY = 420,

            CC_TYPE_NOT_SELECTED = 501,
            CC_LAST4DIGIT_NOT_FILLED = 502,
            CC_LAST4DIGIT_INVALID = 503,
            INVALID_EXP_DATE = 504,
            CC_CVV_NOT_FILLED = 505,
            CC_CVV_INVALID = 506,
            DIGITAL_WALLET_PAYMENT_FAILED = 507,
            OTH_PAYMENT_FAILED = 508,

            NETWORK_TRY_AGAIN = 701,
            WIFI_AVAILABLE = 702,
            HISTORY_INVOICE_OFFLINE = 703,
            SCAN_ITEMS_OFFLINE = 704,
            DEMO_OPERATION_IS_NOT_ALLOWED = 705,

            MEMBER_NOT_REGISTED = 901,
            NO_HISTORICAL_ORDERS = 904,
            FILE_NOT_FOUND_SUBSCRIPTION_LEVEL_ERROR = 905,
            INVOICE_DOWNLOAD_FAILED = 906,

            GENERAL_EXCEPTION = 80000,
            FROBIDDEN_EXCEPTION = 80403,
            NOT_FOUND_EXCEPTION = 80404,
            NOT_ACCEPTABLE_EXCEPTION = 80406
        }

        public enum ErrorCode
        {
            SERVICE_NOT_FOUND = 80404,
            ERROR_SERVICE_NOT_ACCEPTABLE = 80406
        }

        protected static readonly int GenralJsonSerializtionExceptionCode = 80001;
        protected static readonly int GenralNullReferenceExceptionCode = 80002;
        protected static readonly int GenralSSLTimeOutExceptionCode = 80003;
        protected static readonly int ServiceNotFoundExceptopnCode = (int)ErrorCode.SERVICE_NOT_FOUND;

        public int code { get; set; }

        public ExceptionLevel level { get; set; }

        public string message { get; set; }

        public string description { get; set; }

        public string okText { get; set; }

        public string cancelText { get; set; }

        public override string Message => message ?? base.Message;

        // Used by Newtonsoft for the server's error body.
        [JsonConstructor]
        protected SmartException()
        {
        }

        public SmartException(BaseResponse response)
        {
            ResponseHeader header = response.header;
            code = header.code;
            level = header.level;
            setMessageCode(code);
            message = header.message ?? message;
            description = header.description ?? description;
            okText = LanguageUtils.LocalizedString("ok");
            cancelText = LanguageUtils.LocalizedString("cancel");
        }

        public SmartException(int code, ExceptionLevel level = ExceptionLevel.Error, string okText = null, string cancelText = null, object[] args = null)
        {
            this.code = code;
            this.level = level;
            setMessageCode(code);
            if (args != null && description != null)
            {
                description = string.Format(description, args);
            }
            this.okText = LanguageUtils.LocalizedString(okText ?? "ok");
            this.cancelText = LanguageUtils.LocalizedString(cancelText ?? "cancel");
        }

        // Shows the texts of another code (e.g. 715 shown as 701) and keeps the code.
        public void setMessageCode(int messageCode)
        {
            message = LanguageUtils.LocalizedString("Title_" + messageCode);
            description = LanguageUtils.LocalizedString("Description_" + messageCode);
        }
    }
}
