using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Shared.MivaLin.Contracts.Requests
{
    /// <summary>
    /// Builds the body of the customer validation: the customer, the device and the customer card
    /// the device already holds, as one JSON text (the service agent posts it unquoted).
    /// </summary>
    public class ValidateCustomerRequestBuilder
    {
        public string build(string customerId, long deviceId, string existingCustomerCardContract)
        {
            JObject request = new JObject();
            request["customerId"] = customerId;
            request["deviceId"] = deviceId;
            if (!string.IsNullOrEmpty(existingCustomerCardContract))
            {
                request["customerCard"] = JToken.Parse(existingCustomerCardContract);
            }
            return request.ToString(Formatting.None);
        }
    }
}
