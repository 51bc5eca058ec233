/*
 * Saves, loads and removes UserInvoiceDetails; get and remove take no key.
 */
namespace Shared
{
    public interface IUserInvoiceDetailsDao
    {
        void save(UserInvoiceDetails details);

        UserInvoiceDetails get();

        void remove();
    }
}
