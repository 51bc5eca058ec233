/*
 * Read-only holder of a name, social security number and email, all set once through the
 * constructor.
 */
namespace Shared
{
    public class UserInvoiceDetails
    {
        public string name { get; }
        public string socialSecurityNumber { get; }
        public string email { get; }

        public UserInvoiceDetails(string name, string socialSecurityNumber, string email)
        {
            this.name = name;
            this.socialSecurityNumber = socialSecurityNumber;
            this.email = email;
        }
    }
}
