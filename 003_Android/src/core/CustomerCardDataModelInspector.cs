/*
 * Holds a customer card both as a contract object and as its JSON text, together with a uuid;
 * clear resets all three to null.
 */
namespace Shared
{
    public class CustomerCardDataModelInspector : ICustomerCardDataModelInspector
    {
        public CustomerCardContract customerCardContract { get; set; }

        public string customerCardContractJson { get; set; }

        public string uuid { get; set; }

        public void clear()
        {
            customerCardContract = null;
            customerCardContractJson = null;
            uuid = null;
        }
    }
}
