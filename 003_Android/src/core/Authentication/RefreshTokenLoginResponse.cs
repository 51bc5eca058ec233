/*
 * Response model carrying the user name and token returned by a refresh-token login.
 */
namespace Shared
{
    public class RefreshTokenLoginResponse : BaseResponse
    {
        public string userName { get; set; }
        public string token { get; set; }
    }
}
