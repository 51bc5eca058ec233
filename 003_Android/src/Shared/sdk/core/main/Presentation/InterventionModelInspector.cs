/*
 * Counts the interventions on an order that were triggered but not approved and exposes the count
 * as a bindable property. Clear resets the count to zero.
 */
using MvvmCross.ViewModels;
using System.Linq.Expressions;

namespace Shared
{
    public class InterventionModelInspector : MvxNotifyPropertyChanged, IInterventionModelInspector
    {
        private int _interventionCount;
        public int UnapprovedInterventionCount
        {
            get { return _interventionCount; }
            // The setter is private, so the count changes only through
            // CalculateUnapprovedInterventionCount or Clear.
            private set
            {
                _interventionCount = value;
                RaisePropertyChanged(() => UnapprovedInterventionCount);
            }
        }

        /// <summary>
        /// Rebuilds the count from scratch on each call. For example, results that are
        /// triggered/unapproved, triggered/approved and untriggered give 1.
        /// </summary>
        public void CalculateUnapprovedInterventionCount(SmartOrder order)
        {
            int interventionCount = 0;
            foreach (AbstractInterventionResult interventionResult in order.interventionResults)
            {
                if (interventionResult.triggered && !interventionResult.approved)
                {
                    interventionCount++;
                }
            }
            UnapprovedInterventionCount = interventionCount;
        }

        public void Clear()
        {
            UnapprovedInterventionCount = 0;
        }
    }
}
