namespace Shared
{
    public enum OrderFilterStatus
    {
        All,
        PendingApproval,
        FailedValidation,
        InProgress,
        Validated,
        Locked,
        PendingPayment,
        Paid,
        Cancelled,
        TrackedUser
    }
}
