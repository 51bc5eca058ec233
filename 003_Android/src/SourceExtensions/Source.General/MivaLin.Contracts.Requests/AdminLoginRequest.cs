/*
 * Admin login credentials: a uuid and a PIN code, both settable strings stored unchanged.
 */
namespace Shared.MivaLin.Contracts.Requests
{
    public class AdminLoginRequest
    {
        public string uuid { get; set; }
        public string pinCode { get; set; }

        public AdminLoginRequest(string uuid, string pinCode)
        {
            this.uuid = uuid;
            this.pinCode = pinCode;
        }
    }
}
