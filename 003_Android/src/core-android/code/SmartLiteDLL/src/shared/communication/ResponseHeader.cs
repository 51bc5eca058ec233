/*
 * Header of a server response: status, code, level and message texts, which SmartException copies.
 */
namespace Shared {
    public class ResponseHeader {
        public ResponseStatus status { get; set; }

        public int code { get; set; }

        public ExceptionLevel level { get; set; }

        public string message { get; set; }

        public string description { get; set; }
    }
}
