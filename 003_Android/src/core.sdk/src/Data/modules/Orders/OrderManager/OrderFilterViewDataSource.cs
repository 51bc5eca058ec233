/*
 * Builds the order filter list in a fixed display order. Two virtual hooks decide whether
 * PendingApproval and Locked are included. With the defaults the list holds eight filters: All,
 * PendingApproval, FailedValidation, InProgress, Validated, PendingPayment, Paid and Cancelled.
 */
using System.Collections.Generic;

namespace Shared {
    // ReSharper disable once InconsistentNaming
    public class OrderFilterViewDataSource : IOrderFilterViewDataSource {
        public List<OrderFilter> GetFilters() {

            var result = new List<OrderFilter>();

            result.Add(new OrderFilter { Status = OrderFilterStatus.All });

            if (pendingApprovalSupported())
                result.Add(new OrderFilter { Status = OrderFilterStatus.PendingApproval });

            result.Add(new OrderFilter { Status = OrderFilterStatus.FailedValidation });
            result.Add(new OrderFilter { Status = OrderFilterStatus.InProgress });
            result.Add(new OrderFilter { Status = OrderFilterStatus.Validated });

            // When a subclass enables Locked, it lands between Validated and PendingPayment,
            // giving nine filters.
            if (lockedOrderSupported())
                result.Add(new OrderFilter { Status = OrderFilterStatus.Locked });

            result.Add(new OrderFilter { Status = OrderFilterStatus.PendingPayment });
            result.Add(new OrderFilter { Status = OrderFilterStatus.Paid });
            result.Add(new OrderFilter { Status = OrderFilterStatus.Cancelled });

            return result;
        }

        /// <summary>
        /// Defaults to false; override to add the Locked filter.
        /// </summary>
        protected virtual bool lockedOrderSupported() {
            return false;
        }

        /// <summary>
        /// Defaults to true; override with false to drop PendingApproval and get seven filters.
        /// </summary>
        protected virtual bool pendingApprovalSupported() {
            return true;
        }
    }
}
