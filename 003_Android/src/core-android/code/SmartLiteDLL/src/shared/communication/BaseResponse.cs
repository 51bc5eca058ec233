/*
 * The base of server responses, carrying the header with status and error details.
 */
namespace Shared {
    public class BaseResponse {
        public ResponseHeader header { get; set; }
    }
}
