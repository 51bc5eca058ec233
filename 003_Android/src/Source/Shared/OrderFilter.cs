/*
 * Pairs an order status with a checked flag, maps the status to a title key, and writes both
 * fields to a serializer or reads them back from one.
 */
using com.mivalin.client.api;

namespace Shared
{
    public class OrderFilter : ISerializable, IDeserializable<OrderFilter>
    {
        public OrderFilterStatus Status { get; set; }
        public bool IsChecked { get; set; }

        /// <summary>
        /// Returns a fixed key for each status. Any status the switch does not list yields an empty
        /// string, so callers get a blank title rather than an exception.
        /// </summary>
        public string GetTitle()
        {
            switch (Status)
            {
                case OrderFilterStatus.All:
                    return "filterAll";
                case OrderFilterStatus.PendingApproval:
                    return "filterPendingApproval";
                case OrderFilterStatus.FailedValidation:
                    return "filterFailedValidation";
                case OrderFilterStatus.InProgress:
                    return "filterInProgress";
                case OrderFilterStatus.Validated:
                    return "filterValidated";
                case OrderFilterStatus.Locked:
                    return "filterLocked";
                case OrderFilterStatus.PendingPayment:
                    return "filterPendingPayment";
                case OrderFilterStatus.Paid:
                    return "filterPaid";
                case OrderFilterStatus.Cancelled:
                    return "filterCancelled";
                default:
                    return "";
            }
        }

        #region ISerializable Implementation

        /// <summary>
        /// Writes Status and then IsChecked, and does not consult flags. Deserialize reads in this
        /// same order, so the two methods must change together.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteEnum(Status);
            serializer.WriteBoolean(IsChecked);
        }

        public void Deserialize(IDeserializer deserializer)
        {
            Status = deserializer.ReadEnum<OrderFilterStatus>();
            IsChecked = deserializer.ReadBoolean();
        }

        #endregion
    }
}
