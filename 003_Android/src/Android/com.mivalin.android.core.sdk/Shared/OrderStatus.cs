/*
 * Order states: Active 0 to ClientUnknown 11 match OrderStatusContract, IN_PROCESS 12 to WORK_LIST
 * 15 are extra, and Open is an alias of Active.
 */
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
        ClientUnknown, // Default
        IN_PROCESS,
        PENDING_AUTHORIZATION,
        READY_FOR_PAYMENT,
        WORK_LIST,
        Open = Active
    }
}
