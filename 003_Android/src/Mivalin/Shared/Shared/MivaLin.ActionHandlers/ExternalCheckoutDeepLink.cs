/*
 * Carries one deep link string for an external checkout.
 */
namespace Shared
{
    public class ExternalCheckoutDeepLink
    {
        public string deepLink { get; set; }
    }
}
