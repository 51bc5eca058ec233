/*
 * Response carrying a GoogleToken from the app model namespace.
 */
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Responses
{
    public class GoogleTokenResponse : BaseResponse
    {
        public GoogleToken token { get; set; }
    }
}
