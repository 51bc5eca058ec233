/*
 * Approves one intervention, named by id, within an order. It records the approver's id as a
 * string, while the order and intervention ids are numeric.
 */
namespace Shared.MivaLin.Contracts.Requests
{
    public class ApproveInterventionRequest
    {
        public long orderId { get; set; }
        public long id { get; set; }
        public string approverId { get; set; }

        public ApproveInterventionRequest(long orderId, long id, string approverId)
        {
            this.orderId = orderId;
            this.id = id;
            this.approverId = approverId;
        }
    }
}
