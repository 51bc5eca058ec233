/*
 * Identifies a user either by numeric id or by customer id string; each constructor sets only one
 * of them.
 */
namespace Shared
{
    public class UserType
    {
        public long id { get; set; }
        public string customerId { get; set; }

        public UserType(long id)
        {
            this.id = id;
        }

        public UserType(string customerId)
        {
            this.customerId = customerId;
        }
    }
}
