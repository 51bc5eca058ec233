/*
 * An exception that carries a numeric code, a level, and the title, description and button texts
 * shown when it is alerted. Texts are looked up through LanguageUtils under the keys "Title_" plus
 * the code and "Description_" plus the code. A server response supplies its own words only where
 * that lookup found none. Newtonsoft can also build the exception from JSON through the protected
 * parameterless constructor.
 */
using System;
using Newtonsoft.Json;

namespace Shared
{
    public class SmartException : Exception
    {
        public enum ErrorCode
        {
            SERVICE_NOT_FOUND = 80404,
            ERROR_SERVICE_NOT_ACCEPTABLE = 80406
        }

        protected static readonly int GenralJsonSerializtionExceptionCode = 80001;
        protected static readonly int GenralNullReferenceExceptionCode = 80002;
        protected static readonly int GenralSSLTimeOutExceptionCode = 80003;
        /// <summary>
        /// Equals 80404, taken from the enum so the two values stay the same.
        /// </summary>
        protected static readonly int ServiceNotFoundExceptopnCode = (int)ErrorCode.SERVICE_NOT_FOUND;

        public int code { get; set; }

        public ExceptionLevel level { get; set; }

        public string message { get; set; }

        public string description { get; set; }

        private string _okKey;

        // Localisation key of the OK button; setting it sets okText.
        public string okKey
        {
            get { return _okKey; }
            set
            {
                _okKey = value;
                okText = LanguageUtils.LocalizedString(value);
            }
        }

        public string okText { get; set; }

        public string cancelText { get; set; }

        /// <summary>
        /// Falls back to the base exception's text when no message was set.
        /// </summary>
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
            // The app's own texts of the code; the server's words only where the app has none.
            if (message == "Title_" + code) message = header.message ?? message;
            if (description == "Description_" + code) description = header.description ?? description;
            okKey = "ok";
            cancelText = LanguageUtils.LocalizedString("cancel");
        }

        public SmartException(int code, ExceptionLevel level = ExceptionLevel.Error, string okKey = null, string cancelKey = null, object[] args = null)
        {
            this.code = code;
            this.level = level;
            setMessageCode(code);
            // Fills placeholders such as {0} in the localized description, only when both args and
            // a description exist.
            if (args != null && description != null)
            {
                description = string.Format(description, args);
            }
            // Setting okKey through the property also sets okText.
            this.okKey = okKey ?? "ok";
            cancelText = LanguageUtils.LocalizedString(cancelKey ?? "cancel");
        }

        // Shows the texts of another code (e.g. 715 shown as 701) and keeps the code.
        public void setMessageCode(int messageCode)
        {
            // Only the texts change: code keeps its value, so code 715 can show the texts of 701.
            message = LanguageUtils.LocalizedString("Title_" + messageCode);
            description = LanguageUtils.LocalizedString("Description_" + messageCode);
        }
    }
}
