/*
 * Order list filters, from All 0 to UNAUTHORIZED_ALERT 12, followed by aliases.
 */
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
        TrackedUser,
        UnLocked,
        Finished,
        UNAUTHORIZED_ALERT,
        /// <summary>
        /// Aliases share numbers with their targets: READY_FOR_PAYMENT and pendingPayment both
        /// equal PendingPayment (6), and ToString on an aliased value may return any of its names.
        /// </summary>
        paid = Paid,
        PAID = Paid,
        pendingApproval = PendingApproval,
        WaitingApproval = PendingApproval,
        validated = Validated,
        locked = Locked,
        pendingPayment = PendingPayment,
        READY_FOR_PAYMENT = PendingPayment,
        cancelled = Cancelled,
        inprogress = InProgress,
        Active = InProgress,
        validationFailed = FailedValidation
    }
}
