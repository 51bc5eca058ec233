/*
 * Holds a summary of an order for list display, built either from a SmartOrder or from explicit
 * values. GetFilterStatus maps the order status, its last validation result and any pending
 * interventions onto a display bucket. CompareTo sorts headers by that bucket, then by id.
 * Serialize and Deserialize use one fixed field order, and the nullable validation flag travels as
 * two booleans.
 */
namespace Shared
{
	using System;
	using System.Collections.Generic;

	public class OrderHeaderType : ISerializable, IDeserializable<OrderHeaderType>, IComparable
		{

        public long id { get; private set; }
        public OrderStatus status { get; private set; }
        public double totalPrice { get; private set; }
        public int totalItems { get; private set; }
        public bool isActive { get; private set; }
        public int numOfFailures { get; private set; }
        public bool hasInterventions { get; private set; }
        public Validation validation { get; private set; }
        public bool? isLastValidationSuccessful { get; private set; }

        public OrderHeaderType() { }

        /// <summary>
        /// Copies the order's figures and derives the intervention and validation flags.
        /// CheckInterventionResult runs while hasInterventions still holds its default false, so a
        /// null intervention list yields false.
        /// </summary>
        public OrderHeaderType(SmartOrder order)
        {
            id = order.id;
            status = order.status;
            totalPrice = order.totalPrice;
            totalItems = order.totalItems;
            validation = order.validation;
            hasInterventions = CheckInterventionResult(order.interventionResults);
            // A null validation gives zero failures.
            numOfFailures = order.validation?.numberOfValidations ?? 0;
            // Null means the order was never validated. A null validation also ends up null,
            // because null == 0 is false and the lastValidation lookup then yields null. Example:
            // with three validations and a failed last one, the result is false.
            isLastValidationSuccessful = order.validation?.numberOfValidations == 0 ? null : order.validation?.lastValidation?.isSuccessfull;
            // Runs after the derived value, so an overridden validation always counts as
            // successful.
            if (order.IsValidationOVerriden())
            {
                isLastValidationSuccessful = true;
            }
        }

        public OrderHeaderType(long id, OrderStatus status, double totalPrice, int totalItems, bool isActive, int numOfFailures, bool hasInterventions, bool? isLastValidationSuccessful)
        {
            this.id = id;
            this.status = status;
            this.totalPrice = totalPrice;
            this.totalItems = totalItems;
            this.numOfFailures = numOfFailures;
            this.hasInterventions = hasInterventions;
            this.isActive = isActive;
            this.isLastValidationSuccessful = isLastValidationSuccessful;
        }

        /// <summary>
        /// Returns true as soon as one result is triggered, not approved and requires approval. The
        /// nullable comparisons treat a null field as not matching.
        /// </summary>
        private bool CheckInterventionResult(List<AbstractInterventionResult> interventionResults)
        {
            if (interventionResults == null)
                return hasInterventions;

            foreach (AbstractInterventionResult interventionResult in interventionResults)
            {
                if (interventionResult.triggered == true && interventionResult.approved == false && interventionResult.approvalRequired == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reports a failed validation only for an Open order whose last validation is known to
        /// have failed. A null result means it was never validated, so that case returns false.
        /// </summary>
        private bool CheckFailureValidations()
        {
            if (isLastValidationSuccessful == null)
                return false;

            if (status == OrderStatus.Open)
                return isLastValidationSuccessful == false;

            return false;
        }

        /// <summary>
        /// Sorts by display bucket first. A null or foreign object compares as 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null || !(obj is OrderHeaderType))
                return 0;

            OrderHeaderType headerType = ((OrderHeaderType)obj);

            OrderFilterStatus leftFilterStatus = GetFilterStatus();
            OrderFilterStatus rightFilterStatus = headerType.GetFilterStatus();
            
            // Within one bucket, lower ids come first. Equal ids also return -1.
            if (leftFilterStatus == rightFilterStatus)
            {
                if (id <= headerType.id)
                    return -1;
                else
                    return 1;
            }

            // The pairs below fix the bucket order: PendingApproval, FailedValidation, InProgress,
            // Validated, Locked, PendingPayment, Paid. For example, PendingApproval against Paid
            // returns -1.
            if (leftFilterStatus == OrderFilterStatus.PendingApproval && rightFilterStatus != OrderFilterStatus.PendingApproval)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.PendingApproval && leftFilterStatus != OrderFilterStatus.PendingApproval)
                return 1;

            if (leftFilterStatus == OrderFilterStatus.FailedValidation && rightFilterStatus != OrderFilterStatus.FailedValidation)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.FailedValidation && leftFilterStatus != OrderFilterStatus.FailedValidation)
                return 1;

            if (leftFilterStatus == OrderFilterStatus.InProgress && rightFilterStatus != OrderFilterStatus.InProgress)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.InProgress && leftFilterStatus != OrderFilterStatus.InProgress)
                return 1;

            if (leftFilterStatus == OrderFilterStatus.Validated && rightFilterStatus != OrderFilterStatus.Validated)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.Validated && leftFilterStatus != OrderFilterStatus.Validated)
                return 1;

            if (leftFilterStatus == OrderFilterStatus.Locked && rightFilterStatus != OrderFilterStatus.Locked)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.Locked && leftFilterStatus != OrderFilterStatus.Locked)
                return 1;

            if (leftFilterStatus == OrderFilterStatus.PendingPayment && rightFilterStatus != OrderFilterStatus.PendingPayment)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.PendingPayment && leftFilterStatus != OrderFilterStatus.PendingPayment)
                return 1;

            if (leftFilterStatus == OrderFilterStatus.Paid && rightFilterStatus != OrderFilterStatus.Paid)
                return -1;

            if (rightFilterStatus == OrderFilterStatus.Paid && leftFilterStatus != OrderFilterStatus.Paid)
                return 1;

            // Reached only when the two buckets differ and neither is one of the seven listed
            // above, such as Cancelled. Such headers fall back to the OrderStatus enum order.
            return status.CompareTo(headerType.status);

        }

        /// <summary>
        /// The checks run in order, so the first match wins. Any status that matches none of them
        /// keeps the Cancelled default. The failure check only runs for statuses not handled
        /// earlier, and it requires Open, so only failing Open orders become FailedValidation.
        /// </summary>
        public OrderFilterStatus GetFilterStatus()
        {
            OrderFilterStatus filterStatus = OrderFilterStatus.Cancelled;
            if (status == OrderStatus.Cancelled || status == OrderStatus.Expired || status == OrderStatus.Released)
                filterStatus = OrderFilterStatus.Cancelled;
            else if (status == OrderStatus.Paid)
                filterStatus = OrderFilterStatus.Paid;
            else if (status == OrderStatus.Validated)
                filterStatus = OrderFilterStatus.Validated;
            else if (status == OrderStatus.Locked)
                filterStatus = OrderFilterStatus.Locked;
            else if (status == OrderStatus.Pending)
                filterStatus = OrderFilterStatus.PendingPayment;
            else if (CheckFailureValidations())
                filterStatus = OrderFilterStatus.FailedValidation;
            else if (status == OrderStatus.Open)
                filterStatus = OrderFilterStatus.InProgress;

            // Pending interventions lift Validated or FailedValidation to PendingApproval. For
            // example, an Open order whose last validation failed and that has an unapproved
            // intervention sorts first.
            if (hasInterventions)
            {
                if (filterStatus == OrderFilterStatus.Validated || filterStatus == OrderFilterStatus.FailedValidation)
                    filterStatus = OrderFilterStatus.PendingApproval;
            }

            return filterStatus;
        }

        /// <summary>
        /// Fields are written in the exact order Deserialize reads them. Validation is not part of
        /// the stream, and flags is not used.
        /// </summary>
        public void Serialize(ISerializer serializer, int flags)
        {
            serializer.WriteLong(id);
            serializer.WriteEnum(status);
            serializer.WriteDouble(totalPrice);
            serializer.WriteInt(totalItems);
            serializer.WriteBoolean(isActive);
            serializer.WriteInt(numOfFailures);
            serializer.WriteBoolean(hasInterventions);
            // Writes a presence flag followed by the value, so null is written as false, false.
            serializer.WriteBoolean(isLastValidationSuccessful.HasValue);
            serializer.WriteBoolean(isLastValidationSuccessful ?? false);
        }

        /// <summary>
        /// Must mirror Serialize's field order. Validation keeps its default after reading.
        /// </summary>
        public void Deserialize(IDeserializer deserializer)
        {
            id = deserializer.ReadLong();
            status = deserializer.ReadEnum<OrderStatus>();
            totalPrice = deserializer.ReadDouble();
            totalItems = deserializer.ReadInt();
            isActive = deserializer.ReadBoolean();
            numOfFailures = deserializer.ReadInt();
            hasInterventions = deserializer.ReadBoolean();
            bool hasLastValidation = deserializer.ReadBoolean();
            bool lastValidationSuccessful = deserializer.ReadBoolean();
            // The second boolean is only used when the presence flag is set.
            isLastValidationSuccessful = hasLastValidation ? lastValidationSuccessful : (bool?)null;
        }
    }
}
