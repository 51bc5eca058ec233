namespace Shared
{
    public enum OrderStatus
    {
        Active,
        Paid,
        Cancelled,
        Expired,
        Purged,
        Locked,
        Pending,
        DevNull,
        Validated,
        Released,
        Unknown,
        ClientUnknown  // Default
    }
}
