/*
 * Read-only request that pairs a user identifier, passed in as uuid, with a password.
 */
namespace Shared
{
    public class RefreshTokenLoginRequest
    {
        public string user { get;  }
        public string password { get; }

        public RefreshTokenLoginRequest(string uuid, string password)
        {
            user = uuid;
            this.password = password;
        }
    }
}
